/*
 * Table value of LookupTables (IHashCalculator); default for codes that hold no uint64; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class NoUInt64Default : IHashCalculator
{
    internal static readonly NoUInt64Default Value = new();

    public ulong ReadUInt64(byte[] buffer, int offset, out int readSize)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a uint64 format");
    }
}
