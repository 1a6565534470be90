/*
 * Call proxy; the stored bytes of a content key, which a deposit keeps as its checksum.
 */
namespace Ledger;

internal static partial class StateFlagAccessor
{
    internal static byte[] Invoke(ZipKey key) => key.Zip;
}
