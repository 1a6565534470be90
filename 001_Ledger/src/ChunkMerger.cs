/*
 * Joins the chunks of an archived content into one buffer, in order.
 */
using System;

namespace Ledger;

internal static partial class ChunkMerger
{
    internal static byte[] Merge(byte[] first, byte[] second, byte[] third)
    {
        byte[] merged = new byte[first.Length + second.Length + third.Length];
        Buffer.BlockCopy(first, 0, merged, 0, first.Length);
        Buffer.BlockCopy(second, 0, merged, first.Length, second.Length);
        Buffer.BlockCopy(third, 0, merged, first.Length + second.Length, third.Length);
        return merged;
    }
}
