/*
 * Table value of LookupTables (IBufferReader); gives a view over the bytes of a bin16 (length in two big-endian bytes).
 */
using System;

namespace Ledger;

internal sealed partial class Bin16View : IBufferReader
{
    internal static readonly Bin16View Value = new();

    public ArraySegment<byte> ReadSegment(byte[] buffer, int offset, out int count)
    {
        var length = BigEndian.ReadUInt16(buffer, offset + 1);
        count = 3 + length;
        return new ArraySegment<byte>(buffer, offset + 3, length);
    }
}
