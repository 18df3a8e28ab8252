namespace Nito.Disposables
{
    using System;

    /// <summary>
    /// One reference to a wrapped <typeparamref name="T"/>, which is disposed once every reference is.
    /// </summary>
    /// <typeparam name="T">A type implementing <see cref="IDisposable"/>.</typeparam>
    public interface IReferenceCountedDisposable<T> : IDisposable
        where T : class, IDisposable
    {
        /// <summary>
        /// Counts one more reference to the wrapped instance and returns it.
        /// </summary>
        IReferenceCountedDisposable<T> AddReference();
    }
}
