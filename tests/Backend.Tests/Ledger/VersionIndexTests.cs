using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class VersionIndexTests
{
    [Fact]
    public void AddEntry_shares_the_first_instance_of_an_identity_within_a_contract()
    {
        var index = new VersionIndex();
        var first = new object();
        Assert.Same(first, index.AddEntry(7, new VersionEntry(3, first)).Instance);
        Assert.Same(first, index.AddEntry(7, new VersionEntry(3, new object())).Instance);
        var other = new object();
        Assert.Same(other, index.AddEntry(8, new VersionEntry(3, other)).Instance);
    }
}
