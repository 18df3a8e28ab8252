namespace Nito.Disposables.Internals
{
    /// <summary>
    /// A count of references to one wrapped instance, shared by all of them.
    /// </summary>
    public interface IReferenceCounter
    {
        /// <summary>
        /// The number of references not yet disposed, for use with <see cref="System.Threading.Interlocked"/>.
        /// </summary>
        ref int ReferenceCount { get; }

        /// <summary>
        /// The wrapped instance.
        /// </summary>
        object Instance { get; }
    }
}
