namespace Nito.Disposables
{
    using Nito.Disposables.Internals;
    using System;

    /// <summary>
    /// A simple implementation of <see cref="IDisposable"/> that executes a user-provided block to perform disposal. Modeled after <see cref="Disposable"/>.
    /// </summary>
    public sealed class AnonymousDisposable : SingleDisposable<Action>
    {
        /// <summary>
        /// Creates a disposable that runs <paramref name="dispose"/> when disposed.
        /// </summary>
        public AnonymousDisposable(Action dispose)
            : base(dispose)
        {
        }

        /// <summary>
        /// Disposes this instance of type <see cref="AnonymousDisposable"/> by executing all callbacks provided to it.
        /// </summary>
        /// <param name="context">The callbacks to execute.</param>
        protected override void Dispose(Action context) => context();

        /// <summary>
        /// Adds a callback to this instance.
        /// </summary>
        /// <param name="dispose">The callback to add.</param>
        public void Add(Action dispose)
        {
            // Note that we don't check for if we've already been disposed. So we may leak these Adds.
            // We would have to add some complex check to ensure the delegate is executed only one time.
            this.TryAdd(dispose, (x, y) => x + y);
        }
    }
}
