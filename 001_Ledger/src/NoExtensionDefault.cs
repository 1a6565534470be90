/*
 * Table value of LookupTables (IBinaryReader); default for codes that hold no extension; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class NoExtensionDefault : IBinaryReader
{
    internal static readonly NoExtensionDefault Value = new();

    public BinaryValue Read(byte[] buffer, int offset, out int length)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a extension format");
    }
}
