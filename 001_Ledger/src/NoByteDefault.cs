/*
 * Table value of LookupTables (LookupEntry04); default for codes that hold no byte; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class NoByteDefault : LookupEntry04
{
    internal static readonly NoByteDefault Value = new();

    public byte ReadByte(byte[] buffer, int offset, out int readSize)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a byte format");
    }
}
