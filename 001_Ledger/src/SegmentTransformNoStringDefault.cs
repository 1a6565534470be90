/*
 * Table value of LookupTables (ISegmentTransform); default for codes that hold no string; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class SegmentTransformNoStringDefault : ISegmentTransform
{
    internal static readonly SegmentTransformNoStringDefault Value = new();

    public ArraySegment<byte> TransformSegment(byte[] buffer, int offset, out int count)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a string format");
    }
}
