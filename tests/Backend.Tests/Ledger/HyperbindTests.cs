using System;
using System.Linq;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class HyperbindTests
{
    [Fact]
    public void Feature_orders_by_ordinal_and_refuses_a_non_feature()
    {
        var first = new Feature(1);
        Assert.True(first.CompareTo((IFieldDescriptor2)new Feature(2)) < 0);
        Assert.True(first.CompareTo((object)new Feature(0)) > 0);
        Assert.Throws<ArgumentException>(() => first.CompareTo((object)"1"));
    }

    [Fact]
    public void Feed_binds_the_empty_batch_and_keeps_it_when_a_non_record_is_given()
    {
        var feed = new Feed("P", "Ns", "Formal", 0, null!, null!);
        feed.Bind<object>(null);
        var bound = feed.GetCursor<IOperationBatch>();
        Assert.Empty(bound.Items());
        Assert.Throws<ApplicationException>(() => feed.Bind("not a record"));
        Assert.Same(bound, feed.GetCursor<IOperationBatch>());
    }

    [Fact]
    public void FeatureComparer_orders_key_holders_by_hash()
    {
        var comparer = new FeatureComparer();
        IKeyHolder low = new CacheEntry2("B", 1), high = new CacheEntry2("A", 2);
        Assert.True(comparer.Compare(low, high) < 0);
        Assert.True(comparer.Compare(high, low) > 0);
    }
}
