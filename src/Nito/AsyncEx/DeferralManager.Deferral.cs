using System.Runtime.CompilerServices;
using Nito.Disposables;

namespace Nito.AsyncEx
{
    public sealed partial class DeferralManager
    {
        private sealed partial class ManagedDeferralSource : IDeferralSource
        {
            /// <summary>
            /// The type the deferral source issues.
            /// </summary>
            private sealed class Deferral : SingleDisposable<DeferralManager>
            {
                /// <summary>
                /// Creates the deferral, counted on <paramref name="manager"/>.
                /// </summary>
                public Deferral(DeferralManager manager)
                    : base(manager)
                {
                }

                /// <inheritdoc />
                [MethodImpl(MethodImplOptions.NoInlining)]
                protected override void Dispose(DeferralManager context) => context.DecrementCount();
            }
        }
    }
}
