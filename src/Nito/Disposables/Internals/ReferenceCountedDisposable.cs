namespace Nito.Disposables.Internals
{
    using System;
    using System.Threading;

    /// <summary>
    /// A supercharged <see cref="IDisposable"/> that can be used to add reference-counted semantics 
    /// to an existing <see cref="IDisposable"/> type implementation. It takes an existing <see cref="IDisposable"/> instance 
    /// and wraps it so that we can get its reference count to implement disposal only when there's 
    /// no references to the existing instance using an <see cref="IReferenceCounter"/>.
    /// </summary>
    /// <typeparam name="T">A type implementing <see cref="IDisposable"/>.</typeparam>
    public sealed class ReferenceCountedDisposable<T> : SingleDisposable<IReferenceCounter>, IReferenceCountedDisposable<T>
        where T : class, IDisposable
    {
        private readonly IReferenceCounter referenceCounter;

        /// <summary>
        /// Wraps <paramref name="instance"/>; this is its first reference.
        /// </summary>
        public ReferenceCountedDisposable(T instance)
            : this(new ReferenceCounter(instance))
        {
        }

        private ReferenceCountedDisposable(IReferenceCounter referenceCounter)
            : base(referenceCounter)
        {
            this.referenceCounter = referenceCounter;
        }

        /// <inheritdoc />
        public IReferenceCountedDisposable<T> AddReference()
        {
            Interlocked.Increment(ref this.referenceCounter.ReferenceCount);
            return new ReferenceCountedDisposable<T>(this.referenceCounter);
        }

        private TInstance? GetUnderlyingInstanceOf<TInstance>()
            where TInstance : class
            => this.referenceCounter.Instance as TInstance;

        /// <summary>
        /// Disposes this instance of <see cref="ReferenceCountedDisposable{T}"/>. Once all references to the <see cref="ReferenceCountedDisposable{T}"/> instance 
        /// are disposed, the instance of <typeparamref name="T"/> wrapped gets disposed.
        /// </summary>
        /// <param name="referenceCounter">An instance of <see cref="IReferenceCounter"/> that keeps track of references.</param>
        protected override void Dispose(IReferenceCounter referenceCounter)
        {
            // The decrement is atomic, so concurrent releases from several references each see a
            // distinct count. Only one of them can observe zero.
            var count = Interlocked.Decrement(ref referenceCounter.ReferenceCount);
            // Only the release that brings the count to exactly zero disposes the wrapped
            // instance. For example, with three references, the third release moves the count from
            // 1 to 0 and triggers the dispose.
            if (count == 0 && GetUnderlyingInstanceOf<T>() is T underlying)
            {
                underlying.Dispose();
            }
        }
    }
}
