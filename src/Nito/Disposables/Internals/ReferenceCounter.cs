namespace Nito.Disposables.Internals
{
    /// <summary>
    /// An <see cref="IReferenceCounter"/> that starts at one reference.
    /// </summary>
    internal sealed class ReferenceCounter : IReferenceCounter
    {
        private int referenceCount = 1;

        public ReferenceCounter(object instance) => this.Instance = instance;

        public ref int ReferenceCount => ref this.referenceCount;

        public object Instance { get; }
    }
}
