/*
 * Table value of LookupTables (ITimestampReader); reads a 32-bit timestamp (fixext4: seconds since the Unix epoch).
 */
namespace Ledger;

internal sealed partial class Timestamp32 : ITimestampReader
{
    internal static readonly Timestamp32 Value = new();

    private static readonly System.DateTime Epoch = new(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

    public System.DateTime ReadTimestamp(byte[] buffer, int offset, out int read)
    {
        read = 6;
        return Epoch.AddSeconds(BigEndian.ReadUInt32(buffer, offset + 2));
    }
}
