/*
 * Checks that a deferral manager's wait completes at once when no deferral is held, and otherwise
 * only once every taken deferral is disposed.
 */
using Nito.AsyncEx;
using Xunit;

public class DeferralManagerTests
{
    [Fact]
    public void WaitForDeferralsCompletesOnceEveryDeferralIsDisposed()
    {
        var manager = new DeferralManager();
        Assert.True(manager.WaitForDeferralsAsync().IsCompleted);
        var first = manager.DeferralSource.GetDeferral();
        var second = manager.DeferralSource.GetDeferral();
        var wait = manager.WaitForDeferralsAsync();
        // Disposing first twice must not count as releasing second.
        first.Dispose();
        first.Dispose();
        Assert.False(wait.IsCompleted);
        second.Dispose();
        Assert.True(wait.IsCompleted);
    }
}
