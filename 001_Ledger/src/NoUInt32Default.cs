/*
 * Table value of LookupTables (LookupEntry14); default for codes that hold no uint32; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class NoUInt32Default : LookupEntry14
{
    internal static readonly NoUInt32Default Value = new();

    public uint ReadUInt32(byte[] buffer, int offset, out int readSize)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a uint32 format");
    }
}
