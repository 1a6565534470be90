/*
 * Table value of LookupTables (ISegmentTransform); reads a nil as an empty view.
 */
using System;

namespace Ledger;

internal sealed partial class SegmentTransformNilAsEmptyView : ISegmentTransform
{
    internal static readonly SegmentTransformNilAsEmptyView Value = new();

    public ArraySegment<byte> TransformSegment(byte[] buffer, int offset, out int count)
    {
        count = 1;
        return default;
    }
}
