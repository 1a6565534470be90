/*
 * Table value of LookupTables (ISegmentTransform); gives a view over the UTF-8 bytes of a fixstr (length in the low five bits of the code).
 */
using System;

namespace Ledger;

internal sealed partial class FixStrUTF8View : ISegmentTransform
{
    internal static readonly FixStrUTF8View Value = new();

    public ArraySegment<byte> TransformSegment(byte[] buffer, int offset, out int count)
    {
        var length = buffer[offset] & 0x1f;
        count = 1 + length;
        return new ArraySegment<byte>(buffer, offset + 1, length);
    }
}
