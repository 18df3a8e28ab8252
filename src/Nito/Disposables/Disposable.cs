namespace Nito.Disposables
{
    using Nito.Disposables.Internals;
    using System;

    /// <summary>
    /// A simple implementation of <see cref="IDisposable"/> that allows registering synchronous callbacks.
    /// </summary>
    public sealed class Disposable : SingleDisposable<Action>
    {
        /// <summary>
        /// Creates a disposable that runs <paramref name="dispose"/> when disposed.
        /// </summary>
        public Disposable(Action dispose)
            : base(dispose)
        {
        }

        /// <summary>
        /// Disposes this instance of type <see cref="Disposable"/> by executing all callbacks registered.
        /// </summary>
        /// <param name="context">The callbacks to execute.</param>
        protected override void Dispose(Action context) => context();

        /// <summary>
        /// Adds a callback to this instance.
        /// </summary>
        /// <param name="dispose">The callback to add.</param>
        public void Add(Action dispose)
        {
            // When there are no callbacks yet, the new delegate is stored on its own. Otherwise it
            // is combined into a multicast delegate, so all of them run in the order they were
            // added.
            this.TryAdd(dispose, (x, y) => x + y);
        }
    }
}
