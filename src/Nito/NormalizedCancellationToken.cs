using System.Runtime.CompilerServices;
using Nito.Disposables;
namespace Nito
{
    public sealed class NormalizedCancellationToken : SingleDisposable<object>
    {
        /// <summary>
        /// Passes null to the base as the context, so the Dispose override receives null.
        /// </summary>
        public NormalizedCancellationToken()
            : base(null)
        {
        }

        /// <summary>
        /// Disposal does nothing here; NoInlining keeps this empty override from being inlined.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(object context)
        {
        }
    }
}
