/*
 * Table value of LookupTables (IBufferReader); default for codes that hold no binary; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class BufferReaderNoBinaryDefault : IBufferReader
{
    internal static readonly BufferReaderNoBinaryDefault Value = new();

    public ArraySegment<byte> ReadSegment(byte[] buffer, int offset, out int count)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a binary format");
    }
}
