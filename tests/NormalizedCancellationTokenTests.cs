/*
 * Checks that a NormalizedCancellationToken can be created and disposed twice without throwing.
 */
using Nito;
using Xunit;

public class NormalizedCancellationTokenTests
{
    [Fact]
    public void CreatedAndDisposedTwiceWithoutError()
    {
        var token = new NormalizedCancellationToken();
        token.Dispose();
        token.Dispose();
    }
}
