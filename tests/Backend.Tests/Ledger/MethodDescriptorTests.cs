using System;
using System.Collections.ObjectModel;
using BelteRia.Reference;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class MethodDescriptorTests
{
    private static FieldDescriptor Field(string name, int ordinal) =>
        new(0, name, ordinal, Primitive.Int32, name, Collective.Absent, false, default, 0, Cardinality.ExactlyOne, null);

    [Fact]
    public void Orders_by_priority_and_finds_the_first_signature_of_a_name()
    {
        Assert.True(new MethodDescriptor(2).CompareTo(new MethodDescriptor(5)) < 0);
        Assert.Equal(0, new MethodDescriptor(2).CompareTo((object)new MethodDescriptor(2) { Name = "other" }));
        Assert.Throws<ArgumentException>(() => new MethodDescriptor(2).CompareTo((object)"not a method"));

        var method = new MethodDescriptor("P", "M", "R", 1, "Read",
            new Collection<IFieldDescriptor4> { Field("Key", 1), Field("Key", 2) },
            new Collection<IFieldDescriptor4> { Field("Result", 3) });
        Assert.Equal(1, ((FieldDescriptor)method.Find("Key")!).Ordinal);
        Assert.Null(method.Find("Result"));
    }
}
