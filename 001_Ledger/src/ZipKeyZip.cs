/*
 * Call proxy; reads the stored bytes of a content key (the check sum a deposit carries).
 */
namespace Ledger;

internal static partial class ZipKeyZip
{
    internal static byte[] Apply(ZipKey key) => key.Zip;
    internal static byte[] Invoke(ZipKey key) => key.Zip;
}
