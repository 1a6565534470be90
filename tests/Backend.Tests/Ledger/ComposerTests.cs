using System;
using System.Collections.ObjectModel;
using BelteRia.Reference;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class ComposerTests
{
    private static FieldDescriptor Field(string name, int ordinal) =>
        new(0, name, ordinal, Primitive.Int32, name, Collective.Absent, false, default, 0, Cardinality.ExactlyOne, null);

    [Fact]
    public void ContractDescriptor_orders_by_pcr_and_finds_the_first_signature_of_a_name()
    {
        var contract = new ContractDescriptor("P", "C", "R", 3, "Contract", "Ns", false,
            new Collection<IFieldDescriptor4> { Field("Key", 1), Field("Key", 2) });
        Assert.True(contract.CompareTo(new ContractDescriptor("P", "C", "R", 7, "Other", "Ns", false, new())) < 0);
        Assert.Throws<ArgumentException>(() => contract.CompareTo((object)"not a contract"));
        Assert.Equal(1, ((FieldDescriptor)contract.Find("Key")!).Ordinal);
        Assert.Null(contract.Find("key"));
    }

    [Fact]
    public void ComposedCursor_refuses_a_cursor_that_is_not_a_record()
    {
        var cursor = new ComposedCursor(null!, Array.Empty<CacheEntry>(), false);
        Assert.Throws<ApplicationException>(() => cursor.SetCursor("not a record"));
        Assert.Empty(cursor.GetProperties());
    }
}
