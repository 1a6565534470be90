/*
 * Call proxy; reads the program id of a proposal.
 */
#nullable enable
namespace Ledger;

internal static partial class SeekToken
{
    internal static global::BelteRia.Identity.ShortId Invoke(IImportSummary proposal) => proposal.ProgramId;
}
