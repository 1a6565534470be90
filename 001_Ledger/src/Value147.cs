/*
 * Table value of LookupTables (ITimestampReader); reads a 32-bit timestamp (fixext4: seconds since the Unix epoch).
 */
namespace Ledger;

internal sealed partial class Value147 : ITimestampReader
{
    internal static readonly Value147 Value = new();

    private static readonly System.DateTime Epoch = new(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

    public System.DateTime ReadTimestamp(byte[] buffer, int offset, out int read)
    {
        read = 6;
        return Epoch.AddSeconds(BigEndian.ReadUInt32(buffer, offset + 2));
    }
}
