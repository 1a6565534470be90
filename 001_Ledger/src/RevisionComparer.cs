/*
 * Orders revision records by their consensus time, as SearchIndex keeps and searches its
 * revisions by time.
 */
namespace Ledger;

public sealed partial class RevisionComparer : System.Collections.Generic.IComparer<ITransactionRecord>
{
    public int Compare(ITransactionRecord? x, ITransactionRecord? y)
    {
        if (ReferenceEquals(x, y)) return 0;
        if (x == null) return -1;
        if (y == null) return 1;
        return x.ConsensusTime.CompareTo(y.ConsensusTime);
    }
}
