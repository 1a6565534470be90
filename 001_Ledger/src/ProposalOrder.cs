/*
 * Call proxy; orders a proposal against another import summary.
 */
#nullable enable
namespace Ledger;

internal static partial class ProposalOrder
{
    internal static int Invoke(global::System.IComparable<IImportSummary> proposal, IImportSummary other) => proposal.CompareTo(other);
}
