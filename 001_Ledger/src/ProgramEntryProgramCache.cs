/*
 * Call proxy; reads the catalog a program entry belongs to.
 */
#nullable enable
namespace Ledger;

internal static partial class ProgramEntryProgramCache
{
    internal static IProgramCatalog2 Get(IProgramEntry entry) => entry.ProgramCache;

    internal static IProgramCatalog2 Invoke(IProgramEntry entry) => entry.ProgramCache;
}
