/*
 * Helper of LookupTables' readers; reads unsigned integers and a float stored
 * most significant byte first.
 */
namespace Ledger;

internal static partial class BigEndian
{
    internal static ushort ReadUInt16(byte[] buffer, int offset) => (ushort)((buffer[offset] << 8) | buffer[offset + 1]);

    internal static uint ReadUInt32(byte[] buffer, int offset) =>
        ((uint)ReadUInt16(buffer, offset) << 16) | ReadUInt16(buffer, offset + 2);

    internal static ulong ReadUInt64(byte[] buffer, int offset) =>
        ((ulong)ReadUInt32(buffer, offset) << 32) | ReadUInt32(buffer, offset + 4);

    internal static float ReadSingle(byte[] buffer, int offset)
    {
        var bytes = System.BitConverter.GetBytes(ReadUInt32(buffer, offset));
        return System.BitConverter.ToSingle(bytes, 0);
    }
}
