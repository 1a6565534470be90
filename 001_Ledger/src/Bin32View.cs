/*
 * Table value of LookupTables (IBufferReader); gives a view over the bytes of a bin32 (length in four big-endian bytes).
 */
using System;

namespace Ledger;

internal sealed partial class Bin32View : IBufferReader
{
    internal static readonly Bin32View Value = new();

    public ArraySegment<byte> ReadSegment(byte[] buffer, int offset, out int count)
    {
        var length = checked((int)BigEndian.ReadUInt32(buffer, offset + 1));
        count = 5 + length;
        return new ArraySegment<byte>(buffer, offset + 5, length);
    }
}
