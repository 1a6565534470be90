/*
 * Table value of LookupTables (IChunkReaderEx); default for codes that hold no map header; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class NoMapHeaderDefault : IChunkReaderEx
{
    internal static readonly NoMapHeaderDefault Value = new();

    public int ReadMapHeader(byte[] buffer, int offset, out int readSize)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a map header format");
    }
}
