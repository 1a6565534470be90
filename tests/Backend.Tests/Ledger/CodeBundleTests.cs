using System.Threading;
using BelteRia.Identity;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class CodeBundleTests
{
    static readonly CodeApi Request = new("PROGRAM1", new ShortId("TRANSACT"), "1", false);

    [Fact]
    public void Bind_without_a_builder_fails_with_an_incident()
    {
        var error = Assert.Throws<IncidentException>(() => new CodeBundle(new ShortId("PROGRAM1")).Bind(Request, false, CancellationToken.None));
        Assert.Equal(new ShortId("WD1HUGAF").Key, error.TriggerId.Key);
    }

    [Fact]
    public void Bind_through_a_serial_provider_refuses_a_forwarded_request()
    {
        var error = Assert.Throws<IncidentException>(() => new CodeBundle((ISerialProvider)null!, new ShortId("PROGRAM1")).Bind(Request, true, CancellationToken.None));
        Assert.Equal(new ShortId("Q81PFLGV").Key, error.TriggerId.Key);
    }
}
