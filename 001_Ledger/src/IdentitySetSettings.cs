/*
 * Call proxy; reads the program id of an import summary.
 */
#nullable enable
namespace Ledger;

internal static partial class IdentitySetSettings
{
    internal static global::BelteRia.Identity.ShortId Read(IImportSummary summary) => summary.ProgramId;
}
