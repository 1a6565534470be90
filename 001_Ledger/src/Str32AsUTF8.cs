/*
 * Table value of LookupTables (IStringReader); decodes a str32 (length in four big-endian bytes) as UTF-8.
 */
using System.Text;

namespace Ledger;

internal sealed partial class Str32AsUTF8 : IStringReader
{
    internal static readonly Str32AsUTF8 Value = new();

    public string ReadString(byte[] buffer, int offset, out int bytesRead)
    {
        var length = checked((int)BigEndian.ReadUInt32(buffer, offset + 1));
        bytesRead = 5 + length;
        return Encoding.UTF8.GetString(buffer, offset + 5, length);
    }
}
