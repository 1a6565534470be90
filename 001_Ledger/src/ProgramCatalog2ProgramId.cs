/*
 * Call proxy; reads the program id of a catalog.
 */
#nullable enable
namespace Ledger;

internal static partial class ProgramCatalog2ProgramId
{
    internal static global::BelteRia.Identity.ShortId Call(IProgramCatalog2 catalog) => catalog.ProgramId;
}
