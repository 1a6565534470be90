/*
 * Call proxy; byte and hash helpers. Hash is a 32-bit FNV-1a over the bytes (text is taken
 * as UTF-8), so equal input always gives the same value.
 */
namespace Ledger;

internal static partial class ByteHelper
{
    internal static int Hash(byte[] data)
    {
        unchecked
        {
            uint hash = 2166136261;
            foreach (byte b in data)
            {
                hash = (hash ^ b) * 16777619;
            }

            return (int)hash;
        }
    }

    internal static int Hash(string text) => Hash(System.Text.Encoding.UTF8.GetBytes(text));

    internal static int HashString(string text) => Hash(text);

    internal static byte[] Encode(string text) => System.Text.Encoding.UTF8.GetBytes(text);

    internal static byte[] ToBytes(string text) => Encode(text);

    internal static int ToInt32(byte[] data) => System.BitConverter.ToInt32(data, 0);

    internal static int GetByteCount(string text) => System.Text.Encoding.UTF8.GetByteCount(text);
}
