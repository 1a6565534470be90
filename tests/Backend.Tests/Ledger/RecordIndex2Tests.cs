using System;
using System.Globalization;
using BelteRia.Identity;
using BelteRia.Reference;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class RecordIndex2Tests
{
    [Fact]
    public void A_field_entry_keeps_its_batches_in_sequence_order_and_refuses_repeats_and_unknown_ones()
    {
        var planner = new SearchIndex(new ShortId("BASE0001"), CultureInfo.InvariantCulture, false, true);
        var id = new ShortId("FIELD001");
        var element = new ProgramElement(new Program(planner, id), id, "Element");
        var field = FieldFactory.Create(element, id, "Amount", PhaseKind.Phase0, Fusion.Whole, Primitive.Int32, Cardinality.ExactlyOne, OrphanKind.None);
        var revision = new Revision("REVISIO1", Acidity.Active, DateTime.UtcNow, 3);
        var first = planner.Operate(revision, OperationType.Insert);
        var second = planner.Operate(revision, OperationType.Update);
        var entry = new RecordIndex2<int>(field);

        entry.Discard(second);
        entry.Discard(first);

        Assert.Same(second, entry.TakeOperation());
        Assert.Throws<Exception>(() => entry.Discard(first));
        Assert.Throws<IncidentException>(() => entry.IsDue(planner.Operate(revision, OperationType.Delete), 1));
    }
}
