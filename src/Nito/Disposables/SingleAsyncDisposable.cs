namespace Nito.Disposables
{
    using Nito.Disposables.Internals;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// An <see cref="IAsyncDisposable"/> that runs its disposal once. Modeled after <see cref="SingleDisposable{T}"/>.
    /// </summary>
    public abstract class SingleAsyncDisposable<T> : IAsyncDisposable
    {
        private readonly SingleDisposeContext<T> context;

        /// <summary>
        /// Creates the instance with its context, which may be null.
        /// </summary>
        protected SingleAsyncDisposable(T? context) => this.context = new SingleDisposeContext<T>(context);

        /// <summary>
        /// Performs the disposal.
        /// </summary>
        protected abstract ValueTask DisposeAsync(T context);

        /// <summary>
        /// Runs the disposal on the first call; later calls do nothing.
        /// </summary>
        public ValueTask DisposeAsync() => this.context.TryBeginDispose(out var context) ? this.DisposeAsync(context) : default;

        /// <inheritdoc cref="SingleDisposable{T}.TryAdd"/>
        protected bool TryAdd(T value, Func<T, T, T> combine) => this.context.TryAdd(value, combine);
    }
}
