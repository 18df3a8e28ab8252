namespace Nito.Disposables
{
    using Nito.Disposables.Internals;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// A simple implementation of <see cref="IAsyncDisposable"/> that executes a user-provided block to perform disposal. Modeled after <see cref="Disposable"/> and <see cref="AsyncDisposable"/>.
    /// </summary>
    public sealed class AnonymousAsyncDisposable : SingleAsyncDisposable<Func<ValueTask>>
    {
    }
}
