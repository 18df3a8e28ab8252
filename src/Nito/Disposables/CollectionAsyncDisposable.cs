namespace Nito.Disposables
{
    using Nito.Disposables.Internals;
    using System;
    using System.Collections.Immutable;
    using System.Threading.Tasks;

    /// <summary>
    /// A simple implementation of <see cref="IAsyncDisposable"/> that disposes its children when it is disposed.
    /// </summary>
    public sealed class CollectionAsyncDisposable : SingleAsyncDisposable<ImmutableQueue<IAsyncDisposable>>
    {
        /// <summary>
        /// Creates a disposable that disposes <paramref name="disposables"/> when disposed.
        /// </summary>
        public CollectionAsyncDisposable(params IAsyncDisposable[] disposables)
            : base(ImmutableQueue.Create(disposables))
        {
        }

        /// <summary>
        /// Disposes this instance of type <see cref="CollectionAsyncDisposable"/> by awaiting the disposal of each child in turn, in the order added.
        /// </summary>
        protected override async ValueTask DisposeAsync(ImmutableQueue<IAsyncDisposable> context)
        {
            foreach (var disposable in context)
                await disposable.DisposeAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Adds a child to this instance.
        /// </summary>
        public void Add(IAsyncDisposable disposable) => this.TryAdd(ImmutableQueue.Create(disposable), (x, y) => x.Enqueue(disposable));
    }
}
