/*
 * Table value of LookupTables (IDecoder); default for codes that hold no extension header; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class NoExtensionHeaderDefault : IDecoder
{
    internal static readonly NoExtensionHeaderDefault Value = new();

    public PayloadHeader ReadHeader(byte[] buffer, int offset, out int readSize)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a extension header format");
    }
}
