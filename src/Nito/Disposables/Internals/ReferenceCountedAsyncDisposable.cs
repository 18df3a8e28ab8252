namespace Nito.Disposables.Internals
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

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
        private readonly IReferenceCounter referenceCounter;

        /// <summary>
        /// Wraps <paramref name="instance"/>; this is its first reference.
        /// </summary>
        public ReferenceCountedAsyncDisposable(T instance)
            : this(new ReferenceCounter(instance))
        {
        }

        private ReferenceCountedAsyncDisposable(IReferenceCounter referenceCounter)
            : base(referenceCounter)
        {
            this.referenceCounter = referenceCounter;
        }

        /// <inheritdoc />
        public IReferenceCountedAsyncDisposable<T> AddReference()
        {
            Interlocked.Increment(ref this.referenceCounter.ReferenceCount);
            return new ReferenceCountedAsyncDisposable<T>(this.referenceCounter);
        }

        private TInstance? GetUnderlyingInstanceOf<TInstance>()
            where TInstance : class
            => this.referenceCounter.Instance as TInstance;

        /// <summary>
        /// Releases this reference; the release that brings the count to zero awaits the wrapped instance's disposal.
        /// </summary>
        protected override async ValueTask DisposeAsync(IReferenceCounter referenceCounter)
        {
            if (Interlocked.Decrement(ref referenceCounter.ReferenceCount) == 0 && GetUnderlyingInstanceOf<T>() is T underlying)
                await underlying.DisposeAsync().ConfigureAwait(false);
        }
    }
}
