using System;

namespace Nito.AsyncEx
{
    /// <summary>
    /// A source of deferrals, which event handlers take to delay the completion of an event.
    /// </summary>
    public interface IDeferralSource
    {
        /// <summary>
        /// Takes a deferral, which completes when it is disposed.
        /// </summary>
        IDisposable GetDeferral();
    }
}
