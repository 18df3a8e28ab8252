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
        /// <summary>
        /// Creates a disposable that runs <paramref name="dispose"/> when disposed.
        /// </summary>
        public AnonymousAsyncDisposable(Func<ValueTask> dispose)
            : base(dispose)
        {
        }

        /// <summary>
        /// Disposes this instance of type <see cref="AnonymousAsyncDisposable"/> by awaiting each callback in turn, in the order added.
        /// </summary>
        protected override ValueTask DisposeAsync(Func<ValueTask> context) => new AsyncDisposable(context).DisposeAsync();

        /// <summary>
        /// Adds a callback to this instance.
        /// </summary>
        public void Add(Func<ValueTask> dispose) => this.TryAdd(dispose, (x, y) => x + y);
    }
}
