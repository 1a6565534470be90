/*
 * Call proxy; the record a version entry holds.
 */
namespace Ledger;

internal static partial class VersionEntryInstance
{
    internal static object Get(VersionEntry entry) => entry.Instance;
}
