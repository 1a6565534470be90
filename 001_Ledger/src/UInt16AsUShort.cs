/*
 * Table value of LookupTables (IUShortReader); reads a uint16 (code and two big-endian bytes) as ushort.
 */
namespace Ledger;

internal sealed partial class UInt16AsUShort : IUShortReader
{
    internal static readonly UInt16AsUShort Value = new();

    public ushort ReadUShort(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 3;
        return checked((ushort)(BigEndian.ReadUInt16(buffer, offset + 1)));
    }
}
