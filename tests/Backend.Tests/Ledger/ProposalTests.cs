using System;
using BelteRia.Identity;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class ProposalTests
{
    [Fact]
    public void Orders_by_program_id_then_discovery_id_and_rejects_other_objects()
    {
        var a1 = new Proposal(new ShortId("AAAAAAA1"), new ShortId("BBBBBBB1"));
        var a2 = new Proposal(new ShortId("AAAAAAA1"), new ShortId("CCCCCCC1"));
        var b1 = new Proposal(new ShortId("BBBBBBB1"), new ShortId("AAAAAAA1"));

        Assert.True(a1.CompareTo(a2) < 0);
        Assert.True(a2.CompareTo(b1) < 0);
        Assert.Equal(0, a1.CompareTo((object)new Proposal(new ShortId("AAAAAAA1"), new ShortId("BBBBBBB1"))));
        Assert.Throws<ArgumentException>(() => a1.CompareTo("not a proposal"));
    }
}
