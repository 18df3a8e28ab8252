namespace Nito.Disposables.Internals
{
    using System;

    /// <summary>
    /// A supercharged <see cref="IAsyncDisposable"/> that can be used to add reference-counted semantics 
    /// to an existing <see cref="IAsyncDisposable"/> type implementation. It takes an existing 
    /// <see cref="IAsyncDisposable"/> instance and wraps it so that we can get its reference count to implement disposal only when there's 
    /// no references to the existing instance using an <see cref="IReferenceCounter"/>.
    /// </summary>
    /// <typeparam name="T">A type implementing <see cref="IAsyncDisposable"/>.</typeparam>
    public sealed class ReferenceCountedAsyncDisposable<T> : SingleAsyncDisposable<IReferenceCounter>, IReferenceCountedAsyncDisposable<T>
        where T : class, IAsyncDisposable
    {
    }
}
