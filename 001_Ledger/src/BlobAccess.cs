/*
 * Call proxy; reads the bytes of a blob.
 */
namespace Ledger;

internal static partial class BlobAccess
{
    internal static byte[] Invoke(BinaryBlob blob) => blob.Binary;
}
