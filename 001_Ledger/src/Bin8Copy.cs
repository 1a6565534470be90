/*
 * Table value of LookupTables (IBlockTransform); copies the bytes of a bin8 (length in one byte).
 */
using System;

namespace Ledger;

internal sealed partial class Bin8Copy : IBlockTransform
{
    internal static readonly Bin8Copy Value = new();

    public byte[] Transform(byte[] buffer, int offset, out int count)
    {
        var length = buffer[offset + 1];
        count = 2 + length;
        var bytes = new byte[length];
        Buffer.BlockCopy(buffer, offset + 2, bytes, 0, length);
        return bytes;
    }
}
