namespace Nito.Disposables
{
    using Nito.Disposables.Internals;
    using System;
    using System.Collections.Immutable;

    /// <summary>
    /// A simple implementation of <see cref="IDisposable"/> that disposes its children when it is disposed.
    /// </summary>
    public sealed class CollectionDisposable : SingleDisposable<ImmutableQueue<IDisposable>>
    {
        /// <summary>
        /// Creates a disposable that disposes <paramref name="disposables"/> when disposed.
        /// </summary>
        public CollectionDisposable(params IDisposable[] disposables)
            : base(ImmutableQueue.Create(disposables))
        {
        }

        /// <summary>
        /// Disposes this instance of type <see cref="CollectionDisposable"/> by disposing all children 
        /// that were added to it.
        /// </summary>
        /// <param name="context">The children disposables.</param>
        protected override void Dispose(ImmutableQueue<IDisposable> context)
        {
            // Children are disposed in the order they were added, because the queue is enumerated
            // front to back. An exception from one child stops the loop, so the children after it
            // are not disposed.
            foreach (var disposable in context)
            {
                // Each child is disposed exactly once per call to this method; adding the same
                // instance twice means it is disposed twice.
                disposable.Dispose();
            }
        }

        /// <summary>
        /// Adds a child to this instance.
        /// </summary>
        /// <param name="disposable">The child to add. It will be disposed when this instance is disposed.</param>
        public void Add(IDisposable disposable)
        {
            // Note that we don't check for if we've already been disposed. So we may leak these Adds.
            // We would have to add some complex check to ensure the delegate is executed only one time.
            this.TryAdd(ImmutableQueue.Create(disposable), (x, y) => x.Enqueue(disposable));
        }
    }
}
