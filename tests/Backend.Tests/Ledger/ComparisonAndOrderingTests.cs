using System;
using BelteRia.Identity;
using BelteRia.Reference;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class ComparisonAndOrderingTests
{
    [Fact]
    public void ComparisonOperators_convert_both_values_then_compare()
    {
        Assert.True(ComparisonOperators.Compare(2.5m, "2.5", OperatorKind.Equal, Primitive.Decimal));
        Assert.True(ComparisonOperators.Compare("a", "A", OperatorKind.NotEqual, Primitive.String));
        Assert.False(ComparisonOperators.Compare(new DateTime(2020, 1, 1), "2020-01-01", OperatorKind.NotEqual, Primitive.DateTime));
    }

    [Fact]
    public void ComparisonOperators_reject_unknown_operator_and_unsupported_type()
    {
        var op = Assert.Throws<Exception>(() => ComparisonOperators.Compare(1, 1, OperatorKind.Remainder, Primitive.Int));
        Assert.EndsWith("not supported", op.Message);
        var type = Assert.Throws<Exception>(() => ComparisonOperators.Compare(true, true, OperatorKind.Equal, Primitive.Boolean));
        Assert.Contains("Primitive Boolean", type.Message);
        Assert.Throws<FormatException>(() => ComparisonOperators.Compare("x", 1, OperatorKind.Equal, Primitive.Decimal));
    }

    [Fact]
    public void Orderings_reject_a_value_of_another_kind()
    {
        Assert.Throws<ArgumentException>(() => new CacheEntry2("k", 1).CompareTo((object)"k"));
        Assert.Throws<ArgumentException>(() => new AssociationPair(null!, "f").CompareTo((object)"f"));
    }

    [Fact]
    public void AssociateDefinition_orders_self_links_by_forward_name()
    {
        AssociateDefinition Self(string forward) => new AssociateDefinition(null!, forward, default, default,
            Cardinality.ExactlyOne, default, false, false, true, false, default, null, null, "T",
            Array.Empty<IPeerPair>());
        Assert.True(Self("a").CompareTo(Self("b")) < 0);
        Assert.Equal(1, Self("a").CompareTo((IReferenceInfo?)null));
    }
}
