/*
 * Table value of LookupTables (IUIntReader); reads the count of a fixarray (low four bits of the code).
 */
namespace Ledger;

internal sealed partial class FixArrayCount : IUIntReader
{
    internal static readonly FixArrayCount Value = new();

    public uint ReadUInt(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 1;
        return (uint)(buffer[offset] & 0x0f);
    }
}
