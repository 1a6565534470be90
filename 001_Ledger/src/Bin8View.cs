/*
 * Table value of LookupTables (IBufferReader); gives a view over the bytes of a bin8 (length in one byte).
 */
using System;

namespace Ledger;

internal sealed partial class Bin8View : IBufferReader
{
    internal static readonly Bin8View Value = new();

    public ArraySegment<byte> ReadSegment(byte[] buffer, int offset, out int count)
    {
        var length = buffer[offset + 1];
        count = 2 + length;
        return new ArraySegment<byte>(buffer, offset + 2, length);
    }
}
