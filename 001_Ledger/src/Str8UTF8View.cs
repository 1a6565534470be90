/*
 * Table value of LookupTables (ISegmentTransform); gives a view over the UTF-8 bytes of a str8 (length in one byte).
 */
using System;

namespace Ledger;

internal sealed partial class Str8UTF8View : ISegmentTransform
{
    internal static readonly Str8UTF8View Value = new();

    public ArraySegment<byte> TransformSegment(byte[] buffer, int offset, out int count)
    {
        var length = buffer[offset + 1];
        count = 2 + length;
        return new ArraySegment<byte>(buffer, offset + 2, length);
    }
}
