using System.Collections.Generic;
using BelteRia.Identity;
using BelteRia.Reference;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class TypeDescriptorTests
{
    [Fact]
    public void FindChild_returns_the_outbound_reference_with_that_id_or_null()
    {
        var node = new TypeDescriptor(1, true, "Sales.Order", "Order", null!, new ShortId("ELEMENT1"), new ShortId("TRANSAC1"),
            false, false, new List<ITypeMetadata>(), new Dictionary<string, IReferenceInfo?>());
        var id = new ShortId("REFEREN1");
        var reference = new AssociateDefinition(node, "Lines", id, new ShortId("PROGRAM1"), default(Cardinality), default(AggLock),
            false, false, false, false, ShortId.Empty, "Sales", "Lines", "Line", new List<IPeerPair>());
        node.Outbound.Add(reference);

        Assert.Same(reference, node.FindChild(new ShortId("REFEREN1")));
        Assert.Null(node.FindChild(new ShortId("REFEREN2")));
    }
}
