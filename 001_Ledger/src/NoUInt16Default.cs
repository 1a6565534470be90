/*
 * Table value of LookupTables (IUShortReader); default for codes that hold no uint16; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class NoUInt16Default : IUShortReader
{
    internal static readonly NoUInt16Default Value = new();

    public ushort ReadUShort(byte[] buffer, int offset, out int bytesRead)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a uint16 format");
    }
}
