using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BelteRia.Bind.Interfaces;
using BelteRia.Reference;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class CriteriaResolverTests
{
    static List<IQuotaRecord> Records(params long[] sequences)
        => sequences.Select(s => (IQuotaRecord)new RecordBound(new global::Ledger.Record(s, null!, default), 0)).ToList();

    static long[] Sequences(IEnumerable<IQuotaRecord> records) => records.Select(r => r.Record.Sequence()).ToArray();

    public class Fake : DispatchProxy
    {
        public Func<MethodInfo, object?[], object?> Handler = null!;

        protected override object? Invoke(MethodInfo? method, object?[]? args) => Handler(method!, args!);

        public static T Of<T>(Func<MethodInfo, object?[], object?> handler) where T : class
        {
            var fake = DispatchProxy.Create<T, Fake>();
            ((Fake)(object)fake).Handler = handler;
            return fake;
        }
    }

    // A node whose ordinally sorted values each hold the records of the given sequences, in the given order.
    static IContractNode Node(params (string Value, long[] Sequences)[] children)
    {
        var values = children.Select(c => c.Value).ToList();
        var sources = children.Select(c => Fake.Of<IRecordSource>((m, a) => m.Name == "GetSegments" ? Records(c.Sequences) : throw new NotSupportedException(m.Name))).ToList();
        return Fake.Of<IContractNode>((m, a) => m.Name switch
        {
            "IndexOf" => values.BinarySearch((string)a[0]!, StringComparer.Ordinal),
            "GetCount" => values.Count,
            "GetChild" when m.GetParameters()[0].ParameterType == typeof(int) => (int)a[0]! >= 0 && (int)a[0]! < sources.Count ? sources[(int)a[0]!] : null,
            "GetChild" => values.IndexOf((string)a[0]!) is var k && k >= 0 ? sources[k] : null,
            "Filter" => Records(children.SelectMany(c => c.Sequences).Distinct().OrderBy(s => s).ToArray()),
            _ => throw new NotSupportedException(m.Name),
        });
    }

    // Resolves clauses of class C; each clause names a field of `fields` and is joined to the ones before it by its union.
    static long[] Resolve(Dictionary<string, IContractNode> fields, params (Union Union, string Field, Equate Equate, string[] Criteria)[] where)
    {
        var planner = Fake.Of<IQueryPlanner>((m, a) => m.Name switch
        {
            "IsReadOnly" => true,
            "Apply" => Fake.Of<IDescriptor>((d, _) => d.Name == "Items" ? new[] { fields[((string)a[0]!)[2..]] } : throw new NotSupportedException(d.Name)),
            _ => throw new NotSupportedException(m.Name),
        });
        var clauses = where.Select(w => Fake.Of<IWhere>((m, _) => m.Name switch
        {
            "get_Union" => w.Union,
            "get_ClassId" => "C",
            "get_Field" => w.Field,
            "get_Equate" => w.Equate,
            "get_Criteria" => w.Criteria,
            _ => throw new NotSupportedException(m.Name),
        })).ToList();
        return Sequences(CriteriaResolver.ResolveRecords(planner, default, null!, clauses));
    }

    [Fact]
    public void MergeRecords_unites_or_intersects_lists_sorted_by_sequence()
    {
        Assert.Equal(new long[] { 1, 3, 4, 5 }, Sequences(CriteriaResolver.MergeRecords(Records(1, 3, 5), Records(3, 4), true)));
        Assert.Equal(new long[] { 3 }, Sequences(CriteriaResolver.MergeRecords(Records(1, 3, 5), Records(3, 4), false)));
    }

    [Fact]
    public void ResolveRecords_empties_on_And_clause_without_matches_but_not_on_Or()
    {
        var fields = new Dictionary<string, IContractNode> { ["A"] = Node(("x", new long[] { 1, 2 })) };
        Assert.Empty(Resolve(fields, (Union.And, "A", Equate.EqualTo, new[] { "x" }), (Union.And, "A", Equate.EqualTo, new[] { "z" })));
        Assert.Equal(new long[] { 1, 2 }, Resolve(fields, (Union.And, "A", Equate.EqualTo, new[] { "x" }), (Union.Or, "A", Equate.EqualTo, new[] { "z" })));
    }

    [Fact]
    public void ResolveRecords_Between_and_NotBetween_take_bounds_the_node_does_not_hold()
    {
        var fields = new Dictionary<string, IContractNode> { ["N"] = Node(("10", new long[] { 1 }), ("20", new long[] { 2 }), ("30", new long[] { 3 })) };
        long[] Range(Equate equate, string from, string to) => Resolve(fields, (Union.And, "N", equate, new[] { from, to }));
        Assert.Equal(new long[] { 2, 3 }, Range(Equate.Between, "15", "30"));
        Assert.Equal(new long[] { 1, 2 }, Range(Equate.Between, "10", "25"));
        Assert.Empty(Range(Equate.Between, "12", "18"));
        Assert.Equal(new long[] { 1, 3 }, Range(Equate.NotBetween, "15", "25"));
        Assert.Equal(new long[] { 1, 2, 3 }, Range(Equate.NotBetween, "12", "18"));
    }
}
