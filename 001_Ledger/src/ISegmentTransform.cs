/*
 * Declares the same shape as IBlockTransform, but the result is an ArraySegment<byte>, a view over
 * part of an array, instead of a separate array.
 */
using System;

namespace Ledger
{
    internal interface ISegmentTransform
    {
        ArraySegment<byte> TransformSegment(byte[] buffer, int offset, out int count);
    }
}
