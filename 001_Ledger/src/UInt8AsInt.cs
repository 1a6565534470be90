/*
 * Table value of LookupTables (IIntReader); reads a uint8 (code and one byte) as int.
 */
namespace Ledger;

internal sealed partial class UInt8AsInt : IIntReader
{
    internal static readonly UInt8AsInt Value = new();

    public int ReadInt(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 2;
        return checked((int)(buffer[offset + 1]));
    }
}
