namespace Nito.Disposables
{
    using Nito.Disposables.Internals;
    using System;

    /// <summary>
    /// An <see cref="IDisposable"/> that runs its disposal once, with its context as it then stands.
    /// </summary>
    public abstract class SingleDisposable<T> : IDisposable
    {
        private readonly SingleDisposeContext<T> context;

        /// <summary>
        /// Creates the instance with its context, which may be null.
        /// </summary>
        protected SingleDisposable(T? context) => this.context = new SingleDisposeContext<T>(context);

        /// <summary>
        /// Performs the disposal.
        /// </summary>
        protected abstract void Dispose(T context);

        /// <summary>
        /// Runs the disposal on the first call; later calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (this.context.TryBeginDispose(out var context))
                this.Dispose(context);
        }

        /// <summary>
        /// Stores <paramref name="value"/>, combined with the context if there is one; returns false, changing nothing, once disposal has begun.
        /// </summary>
        protected bool TryAdd(T value, Func<T, T, T> combine) => this.context.TryAdd(value, combine);
    }
}
