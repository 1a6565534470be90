/*
 * Table value of LookupTables (IBinaryReader); default for codes that hold no extension; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class Value018 : IBinaryReader
{
    internal static readonly Value018 Value = new();

    public BinaryValue Read(byte[] buffer, int offset, out int length)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a extension format");
    }
}
