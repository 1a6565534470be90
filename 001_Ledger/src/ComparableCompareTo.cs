/*
 * Call proxy; orders a proposal against another import summary.
 */
#nullable enable
namespace Ledger;

internal static partial class ComparableCompareTo
{
    internal static int Invoke(global::System.IComparable<IImportSummary> proposal, IImportSummary other) => proposal.CompareTo(other);
    internal static int Compare(System.IComparable<IKeyHolder> entry, IKeyHolder other) => entry.CompareTo(other);
}
