/*
 * Table value of LookupTables (IStringReader); decodes a fixstr (length in the low five bits of the code) as UTF-8.
 */
using System.Text;

namespace Ledger;

internal sealed partial class FixStrAsUTF8 : IStringReader
{
    internal static readonly FixStrAsUTF8 Value = new();

    public string ReadString(byte[] buffer, int offset, out int bytesRead)
    {
        var length = buffer[offset] & 0x1f;
        bytesRead = 1 + length;
        return Encoding.UTF8.GetString(buffer, offset + 1, length);
    }
}
