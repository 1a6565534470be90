using System;
using System.Collections.Generic;
using System.Globalization;
using BelteRia.Identity;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class ComparerAndEntryTests
{
    [Fact]
    public void CultureTextComparers_sort_values_ignoring_case_with_nulls_first()
    {
        var list = new List<IKeyValueEntry?> { new RegisterEntry(1, "beta"), null, new RegisterEntry(2, "Alpha") };
        list.Sort(new CultureTextComparer(CultureInfo.InvariantCulture));
        Assert.Null(list[0]);
        Assert.Equal("Alpha", list[1]!.Value);
        Assert.Equal(0, new CultureTextOrderComparer(CultureInfo.InvariantCulture).Compare(new RegisterEntry(1, "apple"), new RegisterEntry(2, "APPLE")));
    }

    [Fact]
    public void IntKeyComparer_orders_by_key_without_overflow()
    {
        var comparer = new IntKeyComparer();
        Assert.True(comparer.Compare(new RegisterEntry(int.MinValue, ""), new RegisterEntry(1, "")) < 0);
        Assert.True(comparer.Compare(new RegisterEntry(1, ""), null) > 0);
    }

    [Fact]
    public void CultureComparer_compares_produced_values_as_text()
    {
        var comparer = new CultureComparer<int>(CultureInfo.InvariantCulture, false);
        Assert.True(comparer.Compare(new Value<int>(10), new Value<int>(9)) < 0);
        Assert.True(comparer.Compare(null!, new Value<int>(1)) < 0);
    }

    [Fact]
    public void InterfaceEntry_keeps_the_first_type_registered_for_a_code()
    {
        var entry = new InterfaceEntry("key");
        entry.RegisterType(5, typeof(string));
        entry.RegisterType(5, typeof(int));
        Assert.Equal(typeof(string), entry.Find(5));
        Assert.Null(entry.Find(6));
        Assert.Throws<ArgumentException>(() => entry.CompareTo("other"));
    }

    [Fact]
    public void ElementCommit_rejects_a_second_operation_on_a_key_and_flushes_in_key_order()
    {
        var commit = new ElementCommit(1, 2, null!);
        var flushed = new List<long>();
        commit.Concurrency(new Operation(7, flushed));
        commit.Concurrency(new Operation(3, flushed));
        Assert.Throws<IncidentException>(() => commit.Concurrency(new Operation(7, flushed)));
        commit.Flush();
        Assert.Equal(new long[] { 3, 7 }, flushed);
        Assert.True(commit.CompareTo(new ElementCommit(1, 5, null!)) < 0);
    }

    private sealed class Value<T>(T value) : IValueSource<T>
    {
        public T Produce() => value;
    }

    private sealed class Operation(long key, List<long> flushed) : IRecord, IComparable
    {
        public long RecordKey => key;
        public void Compare(ITreeIndex element) { }
        public void Flush(ITreeIndex element) => flushed.Add(key);
        public void Cancel() { }
        public int CompareTo(object? other) => key.CompareTo(((IRecord)other!).RecordKey);
    }
}
