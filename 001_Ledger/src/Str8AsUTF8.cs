/*
 * Table value of LookupTables (IStringReader); decodes a str8 (length in one byte) as UTF-8.
 */
using System.Text;

namespace Ledger;

internal sealed partial class Str8AsUTF8 : IStringReader
{
    internal static readonly Str8AsUTF8 Value = new();

    public string ReadString(byte[] buffer, int offset, out int bytesRead)
    {
        var length = buffer[offset + 1];
        bytesRead = 2 + length;
        return Encoding.UTF8.GetString(buffer, offset + 2, length);
    }
}
