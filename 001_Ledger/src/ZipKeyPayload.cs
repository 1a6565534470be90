/*
 * Call proxy; reads the bytes of a content key.
 */
namespace Ledger;

internal static partial class ZipKeyPayload
{
    internal static byte[] Get(ZipKey key) => key.Zip;
}
