/*
 * Call proxy; the record a version entry holds.
 */
namespace Ledger;

internal static partial class ResultUnwrapper
{
    internal static object Get(VersionEntry entry) => entry.Instance;
}
