/*
 * Table value of LookupTables (ITimestampReader); reads a 96-bit timestamp (ext8 of 12 bytes: nanoseconds, then signed seconds).
 */
namespace Ledger;

internal sealed partial class Timestamp96 : ITimestampReader
{
    internal static readonly Timestamp96 Value = new();

    private static readonly System.DateTime Epoch = new(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

    public System.DateTime ReadTimestamp(byte[] buffer, int offset, out int read)
    {
        read = 15;
        var nanoseconds = BigEndian.ReadUInt32(buffer, offset + 3);
        return Epoch.AddSeconds((long)BigEndian.ReadUInt64(buffer, offset + 7)).AddTicks(nanoseconds / 100);
    }
}
