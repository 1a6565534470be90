/*
 * Table value of LookupTables (ISegmentTransform); gives a view over the UTF-8 bytes of a str32 (length in four big-endian bytes).
 */
using System;

namespace Ledger;

internal sealed partial class Str32UTF8View : ISegmentTransform
{
    internal static readonly Str32UTF8View Value = new();

    public ArraySegment<byte> TransformSegment(byte[] buffer, int offset, out int count)
    {
        var length = checked((int)BigEndian.ReadUInt32(buffer, offset + 1));
        count = 5 + length;
        return new ArraySegment<byte>(buffer, offset + 5, length);
    }
}
