/*
 * Table value of LookupTables (IBufferReader); reads a nil as an empty view.
 */
using System;

namespace Ledger;

internal sealed partial class Value112 : IBufferReader
{
    internal static readonly Value112 Value = new();

    public ArraySegment<byte> ReadSegment(byte[] buffer, int offset, out int count)
    {
        count = 1;
        return default;
    }
}
