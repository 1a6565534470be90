/*
 * Table value of LookupTables (IBinaryReader); reads a fixext4: type code and data.
 */
using System;

namespace Ledger;

internal sealed partial class FixExt4Data : IBinaryReader
{
    internal static readonly FixExt4Data Value = new();

    public BinaryValue Read(byte[] buffer, int offset, out int length)
    {
        var size = 4;
        var data = new byte[size];
        Buffer.BlockCopy(buffer, offset + 2, data, 0, size);
        length = 2 + data.Length;
        return new BinaryValue((sbyte)buffer[offset + 1], data);
    }
}
