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
        /// <summary>
        /// Creates a disposable that runs <paramref name="dispose"/> when disposed.
        /// </summary>
        public AsyncDisposable(Func<ValueTask> dispose)
            : base(dispose)
        {
        }

        /// <summary>
        /// Disposes this instance of type <see cref="AsyncDisposable"/> by awaiting each callback in turn, in the order added.
        /// </summary>
        protected override async ValueTask DisposeAsync(Func<ValueTask> context)
        {
            // Invoking the combined delegate would hand back only the last callback's task.
            foreach (Func<ValueTask> dispose in context.GetInvocationList())
                await dispose().ConfigureAwait(false);
        }

        /// <summary>
        /// Adds a callback to this instance.
        /// </summary>
        public void Add(Func<ValueTask> dispose) => this.TryAdd(dispose, (x, y) => x + y);
    }
}
