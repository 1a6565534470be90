/*
 * Table value of LookupTables (IUIntReader); default for codes that hold no array header; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class NoArrayHeaderDefault : IUIntReader
{
    internal static readonly NoArrayHeaderDefault Value = new();

    public uint ReadUInt(byte[] buffer, int offset, out int bytesRead)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a array header format");
    }
}
