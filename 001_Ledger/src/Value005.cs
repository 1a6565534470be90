/*
 * Table value of LookupTables (IBlockTransform); default for codes that hold no binary; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class Value005 : IBlockTransform
{
    internal static readonly Value005 Value = new();

    public byte[] Transform(byte[] buffer, int offset, out int count)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a binary format");
    }
}
