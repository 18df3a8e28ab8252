namespace Nito.Disposables
{
    using Nito.Disposables.Internals;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// A simple implementation of <see cref="IAsyncDisposable"/> that allows registering asynchronous callbacks. Modeled after <see cref="Disposable"/>.
    /// </summary>
    public sealed class AsyncDisposable : SingleAsyncDisposable<Func<ValueTask>>
    {
    }
}
