/*
 * The running totals of one proposed import; Proposal orders summaries by these two ids.
 */
namespace Ledger;

public partial interface IImportSummary
{
    global::BelteRia.Identity.ShortId ProgramId { get; }

    global::BelteRia.Identity.ShortId DiscoveryId { get; }
}
