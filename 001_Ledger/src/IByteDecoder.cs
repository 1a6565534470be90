/*
 * Assembly-internal decoder reading one signed byte, reporting bytes consumed through out.
 */
namespace Ledger
{
    internal interface IByteDecoder
    {
        sbyte ReadSignedByte(byte[] buffer, int offset, out int bytesRead);
    }
}
