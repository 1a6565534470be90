using BelteRia.Reference;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class LinkValuesTests
{
    private static ColumnMetadata Column(bool identity, bool nullable, Collective collective = Collective.Absent) =>
        new(0, "C", "C", "C", null, "", false, collective, false, new ITaggedValue[0], null!, null!,
            new ColumnConstraints(identity, nullable, false, false, null));

    private static ReferenceRecord Record(string host, Cardinality cardinality, AggLock aggLock, IColumnDefinition hostColumn, IColumnDefinition donorColumn) =>
        new("I", "P", host, "D", "R", cardinality, aggLock, new ITagValue[0],
            new IPeerInfo[] { new ReferencePair("h", "d") { HostAttribute = hostColumn, DonorAttribute = donorColumn } });

    [Fact]
    public void IsLocked_picks_the_check_by_lock_mode_and_cardinality()
    {
        var spawned = Column(identity: true, nullable: false);
        var plain = Column(identity: false, nullable: false);
        Assert.True(Record("H", Cardinality.ZeroOrOne, AggLock.Bind, spawned, plain).IsLocked());
        Assert.False(Record("H", Cardinality.ZeroOrOne, AggLock.Bind, spawned, spawned).IsLocked());
        Assert.False(Record("H", Cardinality.OneMany, AggLock.Bind, spawned, plain).IsLocked());
        Assert.False(Record("H", Cardinality.ZeroOrOne, AggLock.Spawn, spawned, plain).IsLocked());
        Assert.True(Record("H", Cardinality.OneMany, AggLock.Host, plain, spawned).IsLocked());
    }

    [Fact]
    public void IsShared_needs_an_unspawned_or_unbound_single_valued_host_column()
    {
        Assert.False(Record("H", Cardinality.OneMany, AggLock.Host, Column(true, true, Collective.List), null!).IsShared());
        Assert.True(Record("H", Cardinality.OneMany, AggLock.Host, Column(true, true), null!).IsShared());
        Assert.True(Record("H1,H2", Cardinality.OneMany, AggLock.Host, null!, null!).IsShared());
        Assert.False(Record("", Cardinality.OneMany, AggLock.Host, null!, null!).IsShared());
    }
}
