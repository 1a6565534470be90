/*
 * Call proxy; gives the length of a byte array.
 */
namespace Ledger;

internal static partial class ByteArrayUtility
{
    internal static long Length(byte[] data) => data.LongLength;

    internal static int GetLength(byte[] data) => data.Length;
}
