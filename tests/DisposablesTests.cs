/*
 * Tests the callback, collection and reference-counted disposables by recording their effects in a
 * log string or a disposal counter, then asserting the order and number of runs, including that
 * repeated disposal and additions after disposal leave no trace.
 */
using Nito.Disposables;
using Nito.Disposables.Internals;
using Xunit;

public class DisposablesTests
{
    [Fact]
    public void CallbackDisposablesRunEachCallbackOnceInOrder()
    {
        var log = "";
        var disposable = new Disposable(() => log += "1");
        var anonymous = new AnonymousDisposable(() => log += "3");
        disposable.Add(() => log += "2");
        anonymous.Add(() => log += "4");
        disposable.Dispose();
        anonymous.Dispose();
        // Additions after disposal are expected never to run, even on the further Dispose calls
        // below, so the log stays "1234".
        disposable.Add(() => log += "late");
        anonymous.Add(() => log += "late");
        disposable.Dispose();
        anonymous.Dispose();
        Assert.Equal("1234", log);
    }

    [Fact]
    public void CollectionDisposableDisposesEachChildOnceInOrder()
    {
        var log = "";
        var collection = new CollectionDisposable(new Disposable(() => log += "1"));
        collection.Add(new AnonymousDisposable(() => log += "2"));
        collection.Dispose();
        collection.Dispose();
        Assert.Equal("12", log);
    }

    [Fact]
    public async Task AsyncCallbackDisposablesAwaitEachCallbackOnceInTurn()
    {
        var log = "";
        // Record builds a callback that delays and then appends its name; the first callbacks wait
        // 50 ms and the added ones 1 ms, so "1234" only results if each callback is awaited before
        // the next starts.
        Func<ValueTask> Record(string name, int delay) => async () =>
        {
            await Task.Delay(delay);
            log += name;
        };
        var disposable = new AsyncDisposable(Record("1", 50));
        var anonymous = new AnonymousAsyncDisposable(Record("3", 50));
        disposable.Add(Record("2", 1));
        anonymous.Add(Record("4", 1));
        await disposable.DisposeAsync();
        await disposable.DisposeAsync();
        await anonymous.DisposeAsync();
        await anonymous.DisposeAsync();
        Assert.Equal("1234", log);
    }

    [Fact]
    public async Task CollectionAsyncDisposableDisposesEachChildOnceInOrder()
    {
        var log = "";
        // The first child finishes only after a 50 ms delay, so "12" shows the second child is
        // disposed after the first completes.
        var collection = new CollectionAsyncDisposable(new AsyncDisposable(async () => { await Task.Delay(50); log += "1"; }));
        collection.Add(new AsyncDisposable(() => { log += "2"; return default; }));
        await collection.DisposeAsync();
        await collection.DisposeAsync();
        Assert.Equal("12", log);
    }

    [Fact]
    public async Task ReferenceCountedDisposablesDisposeTheInstanceOnceAtTheLastRelease()
    {
        var instance = new Counted();
        var first = new ReferenceCountedDisposable<Counted>(instance);
        // The three references share one count, so disposing first twice and then second must
        // leave the instance undisposed.
        var second = first.AddReference();
        var third = second.AddReference();
        first.Dispose();
        first.Dispose();
        second.Dispose();
        Assert.Equal(0, instance.Disposals);
        third.Dispose();
        Assert.Equal(1, instance.Disposals);

        // The same instance is wrapped again for the async variant, so its counter, already at 1,
        // must reach 2.
        var asyncFirst = new ReferenceCountedAsyncDisposable<Counted>(instance);
        var asyncSecond = asyncFirst.AddReference();
        var asyncThird = asyncSecond.AddReference();
        await asyncFirst.DisposeAsync();
        await asyncFirst.DisposeAsync();
        await asyncSecond.DisposeAsync();
        Assert.Equal(1, instance.Disposals);
        await asyncThird.DisposeAsync();
        Assert.Equal(2, instance.Disposals);
    }

    private sealed class Counted : IDisposable, IAsyncDisposable
    {
        public int Disposals { get; private set; }

        public void Dispose() => ++this.Disposals;

        public ValueTask DisposeAsync()
        {
            ++this.Disposals;
            return default;
        }
    }
}
