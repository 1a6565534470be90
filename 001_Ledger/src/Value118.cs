/*
 * Table value of LookupTables (IBufferReader); gives a view over the bytes of a bin8 (length in one byte).
 */
using System;

namespace Ledger;

internal sealed partial class Value118 : IBufferReader
{
    internal static readonly Value118 Value = new();

    public ArraySegment<byte> ReadSegment(byte[] buffer, int offset, out int count)
    {
        var length = buffer[offset + 1];
        count = 2 + length;
        return new ArraySegment<byte>(buffer, offset + 2, length);
    }
}
