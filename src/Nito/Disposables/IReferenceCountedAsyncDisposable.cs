namespace Nito.Disposables
{
    using System;

    /// <summary>
    /// One reference to a wrapped <typeparamref name="T"/>, which is disposed once every reference is.
    /// </summary>
    /// <typeparam name="T">A type implementing <see cref="IAsyncDisposable"/>.</typeparam>
    public interface IReferenceCountedAsyncDisposable<T> : IAsyncDisposable
        where T : class, IAsyncDisposable
    {
        /// <summary>
        /// Counts one more reference to the wrapped instance and returns it.
        /// </summary>
        IReferenceCountedAsyncDisposable<T> AddReference();
    }
}
