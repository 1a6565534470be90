using System;
using System.Globalization;
using BelteRia.Identity;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class SchemaCacheTests
{
    [Fact]
    public void Lookups_miss_for_a_planner_without_programs_and_Notify_rejects_an_unknown_change()
    {
        var planner = new SearchIndex(new ShortId("PLANNER1"), CultureInfo.InvariantCulture, true, true);
        var cache = new SchemaCache(new IQueryPlanner[] { planner });

        Assert.Empty(cache.ListRoutes());
        Assert.Null(cache.Resolve(1L));
        Assert.Throws<Exception>(() => cache.Resolve(new ShortId("PROGRAM1")));
        Assert.Throws<NotImplementedException>(() =>
            cache.Notify(this, new ApplianceChangeArgs(new ShortId("PLANNER1"), null, DateTime.UtcNow, Priority.Low)));
    }
}
