/*
 * Table value of LookupTables (IStringReader); default for codes that hold no string; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class StringReaderNoStringDefault : IStringReader
{
    internal static readonly StringReaderNoStringDefault Value = new();

    public string ReadString(byte[] buffer, int offset, out int bytesRead)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a string format");
    }
}
