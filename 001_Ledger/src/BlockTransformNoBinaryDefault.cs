/*
 * Table value of LookupTables (IBlockTransform); default for codes that hold no binary; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class BlockTransformNoBinaryDefault : IBlockTransform
{
    internal static readonly BlockTransformNoBinaryDefault Value = new();

    public byte[] Transform(byte[] buffer, int offset, out int count)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a binary format");
    }
}
