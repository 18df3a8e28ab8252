/*
 * Demonstrates callback disposables and a deferral manager by printing from disposal callbacks and
 * reporting whether the deferral wait has finished before and after the held deferral is released.
 */
using Nito.AsyncEx;
using Nito.Disposables;

var disposable = new Disposable(() => Console.WriteLine("Disposable: first callback"));
disposable.Add(() => Console.WriteLine("Disposable: second callback"));
disposable.Dispose();
// A second Dispose call on the same instance exercises repeated disposal.
disposable.Dispose();

var asyncDisposable = new AsyncDisposable(async () => { await Task.Delay(10); Console.WriteLine("AsyncDisposable: first callback"); });
asyncDisposable.Add(() => { Console.WriteLine("AsyncDisposable: second callback"); return default; });
await asyncDisposable.DisposeAsync();

var manager = new DeferralManager();
var deferral = manager.DeferralSource.GetDeferral();
// The wait is requested while the deferral is still held, so its completion can be compared before
// and after the release.
var wait = manager.WaitForDeferralsAsync();
Console.WriteLine($"Deferrals done while one is held: {wait.IsCompleted}");
deferral.Dispose();
await wait;
Console.WriteLine($"Deferrals done after it is disposed: {wait.IsCompleted}");
