/*
 * Call proxy; a Bytes value as its byte array.
 */
namespace Ledger;

internal static partial class BinaryTransformer
{
    internal static byte[] Convert(object value) => (byte[])value;
}
