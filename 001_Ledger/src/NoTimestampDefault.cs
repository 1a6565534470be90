/*
 * Table value of LookupTables (ITimestampReader); default for codes that hold no timestamp; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class NoTimestampDefault : ITimestampReader
{
    internal static readonly NoTimestampDefault Value = new();

    public System.DateTime ReadTimestamp(byte[] buffer, int offset, out int read)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a timestamp format");
    }
}
