using System;
using System.Globalization;
using System.Threading;
using BelteRia.Bind.Interfaces;
using BelteRia.Identity;
using BelteRia.Reference;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class GraphLoaderTests
{
    static readonly ShortId Program = new("PROGRAM1");

    static SchemaCache Relay() => new(new IQueryPlanner[] { new SearchIndex(new ShortId("PLANNER1"), CultureInfo.InvariantCulture, true, true) });

    static ReadQuery Query() => new(7, Array.Empty<IWhere>(), 1, 10, Isolation.Normal, Consistency.Strong, DateTime.UtcNow, AggLock.None, Nibble.None, null!);

    static void AssertIncident(string code, Action action) =>
        Assert.Equal(new ShortId(code).Key, Assert.Throws<IncidentException>(action).TriggerId.Key);

    [Fact]
    public void Loader_resolves_the_node_index_through_the_relay()
    {
        var error = Assert.Throws<Exception>(() => new GraphLoader(Program, new ShortId("CLASS001"), new ShortId("REVISION"), Array.Empty<IWhere>(), DateTime.UtcNow, 1, 10, false, Relay()));
        Assert.Contains("PROGRAM1", error.Message);
    }

    [Fact]
    public void Bind_without_a_callback_raises_each_overload_incident()
    {
        AssertIncident("L8PUM5B8", () => new GraphSource(Program).Bind(Query(), CancellationToken.None));
        AssertIncident("E353S571", () => new GraphSource(Program).Bind(Query(), true, CancellationToken.None));
    }

    [Fact]
    public void Reader_path_refuses_a_missing_reader_or_codec()
    {
        AssertIncident("HWZV529Y", () => new GraphSource(null, (IRelayService?)null, Program, Track.Admin).Bind(Query(), CancellationToken.None));
        AssertIncident("KSJTFPLB", () => new GraphSource(null, Relay(), Program, Track.Admin).Bind(Query(), true, CancellationToken.None));
    }

    [Fact]
    public void Registry_path_refuses_a_forwarded_request()
    {
        AssertIncident("Q81PFLGV", () => new GraphSource((ISerialProvider?)null, null, Program, Track.Admin).Bind(Query(), true, CancellationToken.None));
    }

    [Fact]
    public void Bindings_order_by_program_id_and_refuse_other_objects()
    {
        var first = new GraphSource(new ShortId("AAAAAAAA"));
        var second = new GraphSource(new ShortId("BBBBBBBB"));
        Assert.Equal(Math.Sign(new ShortId("AAAAAAAA").Key.CompareTo(new ShortId("BBBBBBBB").Key)), Math.Sign(first.CompareTo((IProgramBinding)second)));
        Assert.Equal(0, first.CompareTo((object)new GraphSource(new ShortId("AAAAAAAA"))));
        Assert.Throws<ArgumentException>(() => first.CompareTo((object)"AAAAAAAA"));
    }
}
