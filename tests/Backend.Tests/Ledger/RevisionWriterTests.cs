using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class RevisionWriterTests
{
    [Fact]
    public void Writer_needs_a_stage_and_refuses_masks_on_MetaBase_entries_keeping_the_previous_ones()
    {
        Assert.Throws<ArgumentException>(() => new RevisionWriter(null!));

        var writer = new RevisionWriter(new Stage());
        var masks = new Collection<IRoute> { new Route("Sales.Dept", "Ops.Dept") };
        writer.Children = masks;

        Assert.Throws<Exception>(() => writer.Children = new List<IRoute> { new Route("LinearDb.MetaBase.Attribute", "A.B") });
        Assert.Throws<Exception>(() => writer.Children = new List<IRoute> { new Route("A.B", "LinearDb.MetaBase.Attribute") });
        Assert.Same(masks, writer.Children);
    }

    private sealed class Route(string from, string to) : IRoute
    {
        public string From => from;

        public string To => to;
    }

    private sealed class Stage : IDeployable
    {
        public IQueryPlanner Planner() => throw new NotSupportedException();

        public IEnumerable<IQueryPlanner> Planners() => throw new NotSupportedException();
    }
}
