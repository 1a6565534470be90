using System;
using System.Threading;
using Ledger;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace Backend.Tests.Ledger;

public class LedgerTests
{
    // The version check needs the remote version service; with no network it answers false, so the
    // client holds no controller and every call fails with the version incident.
    [Fact]
    public void RealmClient2_refuses_every_call_when_the_version_check_fails()
    {
        var client = new RealmClient2(NullLoggerFactory.Instance);
        Assert.False(RealmClient2.Active);
        Assert.Equal(string.Empty, client.Identity);
        var incident = Assert.Throws<IncidentException>(() => client.Boot(new Uri("file:///tmp/boot"), "REALM001", CancellationToken.None));
        Assert.Equal("E0RDOUYP", incident.TriggerId.ToString());
    }
}
