/*
 * Table value of LookupTables (LookupEntry10); default for codes that hold no int16; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class NoInt16Default : LookupEntry10
{
    internal static readonly NoInt16Default Value = new();

    public short ReadInt16(byte[] buffer, int offset, out int readSize)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a int16 format");
    }
}
