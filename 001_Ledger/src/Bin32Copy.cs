/*
 * Table value of LookupTables (IBlockTransform); copies the bytes of a bin32 (length in four big-endian bytes).
 */
using System;

namespace Ledger;

internal sealed partial class Bin32Copy : IBlockTransform
{
    internal static readonly Bin32Copy Value = new();

    public byte[] Transform(byte[] buffer, int offset, out int count)
    {
        var length = checked((int)BigEndian.ReadUInt32(buffer, offset + 1));
        count = 5 + length;
        var bytes = new byte[length];
        Buffer.BlockCopy(buffer, offset + 5, bytes, 0, length);
        return bytes;
    }
}
