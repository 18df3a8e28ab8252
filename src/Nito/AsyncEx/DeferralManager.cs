using System;
using System.Threading.Tasks;

namespace Nito.AsyncEx
{
    /// <summary>
    /// Hands out deferrals and waits until all of them are disposed.
    /// </summary>
    public sealed partial class DeferralManager
    {
        private readonly object mutex = new object();
        private TaskCompletionSource? completion;
        private int count;

        /// <summary>
        /// Creates a manager with no deferrals outstanding.
        /// </summary>
        public DeferralManager() => this.DeferralSource = new ManagedDeferralSource(this);

        /// <summary>
        /// The source that event handlers take deferrals from.
        /// </summary>
        public IDeferralSource DeferralSource { get; }

        /// <summary>
        /// Completes once every deferral outstanding is disposed; at once when there is none.
        /// </summary>
        public Task WaitForDeferralsAsync()
        {
            lock (this.mutex)
                return this.completion?.Task ?? Task.CompletedTask;
        }

        private void IncrementCount()
        {
            lock (this.mutex)
            {
                this.completion ??= new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
                ++this.count;
            }
        }

        private void DecrementCount()
        {
            lock (this.mutex)
            {
                if (--this.count != 0)
                    return;
                this.completion!.TrySetResult();
                this.completion = null;
            }
        }

        private sealed partial class ManagedDeferralSource
        {
            private readonly DeferralManager manager;

            public ManagedDeferralSource(DeferralManager manager) => this.manager = manager;

            public IDisposable GetDeferral()
            {
                this.manager.IncrementCount();
                return new Deferral(this.manager);
            }
        }
    }
}
