/*
 * Declares an internal transform that reads from a buffer at an offset and returns bytes,
 * reporting a count through the out parameter.
 */
namespace Ledger
{
    internal interface IBlockTransform
    {
        byte[] Transform(byte[] buffer, int offset, out int count);
    }
}
