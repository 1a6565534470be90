/*
 * Table value of LookupTables (ISegmentTransform); gives a view over the UTF-8 bytes of a str16 (length in two big-endian bytes).
 */
using System;

namespace Ledger;

internal sealed partial class Str16UTF8View : ISegmentTransform
{
    internal static readonly Str16UTF8View Value = new();

    public ArraySegment<byte> TransformSegment(byte[] buffer, int offset, out int count)
    {
        var length = BigEndian.ReadUInt16(buffer, offset + 1);
        count = 3 + length;
        return new ArraySegment<byte>(buffer, offset + 3, length);
    }
}
