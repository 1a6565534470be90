/*
 * Table value of LookupTables (IStringReader); decodes a str16 (length in two big-endian bytes) as UTF-8.
 */
using System.Text;

namespace Ledger;

internal sealed partial class Str16AsUTF8 : IStringReader
{
    internal static readonly Str16AsUTF8 Value = new();

    public string ReadString(byte[] buffer, int offset, out int bytesRead)
    {
        var length = BigEndian.ReadUInt16(buffer, offset + 1);
        bytesRead = 3 + length;
        return Encoding.UTF8.GetString(buffer, offset + 3, length);
    }
}
