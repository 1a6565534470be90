/*
 * Call proxy; reads the program id of an import summary.
 */
#nullable enable
namespace Ledger;

internal static partial class ImportSummaryProgramId
{
    internal static global::BelteRia.Identity.ShortId Read(IImportSummary summary) => summary.ProgramId;
    internal static global::BelteRia.Identity.ShortId Invoke(IImportSummary proposal) => proposal.ProgramId;
}
