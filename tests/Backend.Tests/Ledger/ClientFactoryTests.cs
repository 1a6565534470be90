using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class ClientFactoryTests
{
    [Fact]
    public void ResolveRecord_refuses_a_missing_account()
    {
        Assert.Throws<IncidentException>(() => new ClientFactory().ResolveRecord(null!, null));
    }
}
