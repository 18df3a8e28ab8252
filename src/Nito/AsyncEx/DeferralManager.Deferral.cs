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
#pragma warning disable CS8767 // Nullability of reference types in type of parameter doesn't match implicitly implemented member (possibly because of nullability attributes).
                protected override void Dispose(DeferralManager context) => context.DecrementCount();
#pragma warning restore CS8767 // Nullability of reference types in type of parameter doesn't match implicitly implemented member (possibly because of nullability attributes).
            }
        }
    }
}
