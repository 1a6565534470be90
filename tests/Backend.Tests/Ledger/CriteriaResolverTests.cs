using System.Collections.Generic;
using System.Linq;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class CriteriaResolverTests
{
    static List<IQuotaRecord> Records(params long[] sequences)
        => sequences.Select(s => (IQuotaRecord)new RecordBound(new global::Ledger.Record(s, null!, default), 0)).ToList();

    static long[] Sequences(IEnumerable<IQuotaRecord> records) => records.Select(r => r.Record.Sequence()).ToArray();

    [Fact]
    public void MergeRecords_unites_or_intersects_lists_sorted_by_sequence()
    {
        Assert.Equal(new long[] { 1, 3, 4, 5 }, Sequences(CriteriaResolver.MergeRecords(Records(1, 3, 5), Records(3, 4), true)));
        Assert.Equal(new long[] { 3 }, Sequences(CriteriaResolver.MergeRecords(Records(1, 3, 5), Records(3, 4), false)));
    }
}
