using System;
using BelteRia.Identity;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class TemporalCacheModelTests
{
    [Fact]
    public void Orders_by_transaction_key_and_rejects_other_objects()
    {
        var low = new TemporalCacheModel(new ShortId("AAAAAAA1"));
        var high = new TemporalCacheModel(new ShortId("BBBBBBB1"));

        Assert.True(low.CompareTo(high) < 0);
        Assert.True(high.CompareTo((object)low) > 0);
        Assert.Equal(1, low.CompareTo((object?)null));
        Assert.Throws<ArgumentException>(() => low.CompareTo("not an entry"));
    }
}
