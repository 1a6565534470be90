/*
 * Table value of LookupTables (IBlockReader); default for codes that hold no int64; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class NoInt64Default : IBlockReader
{
    internal static readonly NoInt64Default Value = new();

    public long ReadInt64(byte[] buffer, int offset, out int readSize)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a int64 format");
    }
}
