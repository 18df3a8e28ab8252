namespace Nito.Disposables
{
    using Nito.Disposables.Internals;
    using System;
    using System.Collections.Immutable;

    /// <summary>
    /// A simple implementation of <see cref="IAsyncDisposable"/> that disposes its children when it is disposed.
    /// </summary>
    public sealed class CollectionAsyncDisposable : SingleAsyncDisposable<ImmutableQueue<IAsyncDisposable>>
    {
    }
}
