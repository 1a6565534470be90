/*
 * Table value of LookupTables (IUShortReader); reads a uint8 (code and one byte) as ushort.
 */
namespace Ledger;

internal sealed partial class UInt8AsUShort : IUShortReader
{
    internal static readonly UInt8AsUShort Value = new();

    public ushort ReadUShort(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 2;
        return checked((ushort)(buffer[offset + 1]));
    }
}
