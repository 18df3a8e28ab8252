/*
 * Checks that the switcher runs each action under the requested context, or under none, and puts
 * the caller's context back afterward, also when the action throws.
 */
using Nito.AsyncEx;
using Xunit;

public class SynchronizationContextSwitcherTests
{
    [Fact]
    public void ActionsRunUnderTheirContextAndTheCallersComesBackAlsoOnThrow()
    {
        var original = SynchronizationContext.Current;
        var callers = new SynchronizationContext();
        var other = new SynchronizationContext();
        // seen starts as the caller's context, so a null result proves the action ran without one.
        SynchronizationContext? seen = callers;
        SynchronizationContext.SetSynchronizationContext(callers);

        SynchronizationContextSwitcher.NoContext(() => seen = SynchronizationContext.Current);
        Assert.Null(seen);
        SynchronizationContextSwitcher.ApplyContext(other, () => seen = SynchronizationContext.Current);
        Assert.Same(other, seen);
        // A null context passed to ApplyContext is expected to run the action with no context.
        SynchronizationContextSwitcher.ApplyContext(null!, () => seen = SynchronizationContext.Current);
        Assert.Null(seen);
        Assert.Same(callers, SynchronizationContext.Current);

        Assert.Throws<InvalidOperationException>(() => SynchronizationContextSwitcher.NoContext(() => throw new InvalidOperationException()));
        Assert.Same(callers, SynchronizationContext.Current);
        Assert.Throws<InvalidOperationException>(() => SynchronizationContextSwitcher.ApplyContext(other, () => throw new InvalidOperationException()));
        Assert.Same(callers, SynchronizationContext.Current);
        // Restores the thread's original context so later tests are unaffected.
        SynchronizationContext.SetSynchronizationContext(original);
    }
}
