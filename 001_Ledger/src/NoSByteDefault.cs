/*
 * Table value of LookupTables (IByteDecoder); default for codes that hold no sbyte; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class NoSByteDefault : IByteDecoder
{
    internal static readonly NoSByteDefault Value = new();

    public sbyte ReadSignedByte(byte[] buffer, int offset, out int bytesRead)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a sbyte format");
    }
}
