/*
 * Table value of LookupTables (IBlockTransform); copies the bytes of a bin16 (length in two big-endian bytes).
 */
using System;

namespace Ledger;

internal sealed partial class Bin16Copy : IBlockTransform
{
    internal static readonly Bin16Copy Value = new();

    public byte[] Transform(byte[] buffer, int offset, out int count)
    {
        var length = BigEndian.ReadUInt16(buffer, offset + 1);
        count = 3 + length;
        var bytes = new byte[length];
        Buffer.BlockCopy(buffer, offset + 3, bytes, 0, length);
        return bytes;
    }
}
