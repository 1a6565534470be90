/*
 * Table value of LookupTables (IBlockTransform); copies the bytes of a bin16 (length in two big-endian bytes).
 */
using System;

namespace Ledger;

internal sealed partial class Value116 : IBlockTransform
{
    internal static readonly Value116 Value = new();

    public byte[] Transform(byte[] buffer, int offset, out int count)
    {
        var length = BigEndian.ReadUInt16(buffer, offset + 1);
        count = 3 + length;
        var bytes = new byte[length];
        Buffer.BlockCopy(buffer, offset + 3, bytes, 0, length);
        return bytes;
    }
}
