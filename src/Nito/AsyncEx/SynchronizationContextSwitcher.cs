/*
 * Temporarily swaps the current thread's SynchronizationContext and then puts the earlier one
 * back. The static helpers save the current context, set a new one or none, run the callback and
 * restore the saved context. An instance hands the context current at construction to its base
 * class and sets it back as current in Dispose.
 */
using Nito.Disposables;
using Nito.Disposables.Internals;
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Nito.AsyncEx
{
    /// <summary>
    /// Publicly exposed helper to set a SynchronizationContext and restore the previous one.
    /// </summary>
    public sealed class SynchronizationContextSwitcher : SingleDisposable<object>
    {
        private SynchronizationContextSwitcher()
            : base(SynchronizationContext.Current)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(object context)
        {
            // The `as` cast turns any value that is not a SynchronizationContext into null, so
            // restoring it clears the thread's context.
            SynchronizationContext.SetSynchronizationContext(context as SynchronizationContext);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void NoContext(Action action)
        {
            var prior = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                action();
            }
            finally
            {
                // Restoring in finally puts the caller's context back even when the action throws.
                SynchronizationContext.SetSynchronizationContext(prior);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyContext(SynchronizationContext context, Action action)
        {
            var prior = SynchronizationContext.Current;
            // A null context here has the same effect as NoContext.
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                action();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(prior);
            }
        }
    }
}
