/*
 * Table value of LookupTables (IBufferReader); reads a nil as an empty view.
 */
using System;

namespace Ledger;

internal sealed partial class BufferReaderNilAsEmptyView : IBufferReader
{
    internal static readonly BufferReaderNilAsEmptyView Value = new();

    public ArraySegment<byte> ReadSegment(byte[] buffer, int offset, out int count)
    {
        count = 1;
        return default;
    }
}
