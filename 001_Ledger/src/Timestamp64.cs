/*
 * Table value of LookupTables (ITimestampReader); reads a 64-bit timestamp (fixext8: 30 bits of nanoseconds, 34 bits of seconds).
 */
namespace Ledger;

internal sealed partial class Timestamp64 : ITimestampReader
{
    internal static readonly Timestamp64 Value = new();

    private static readonly System.DateTime Epoch = new(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

    public System.DateTime ReadTimestamp(byte[] buffer, int offset, out int read)
    {
        read = 10;
        var value = BigEndian.ReadUInt64(buffer, offset + 2);
        return Epoch.AddSeconds(value & 0x3ffffffffL).AddTicks((long)(value >> 34) / 100);
    }
}
