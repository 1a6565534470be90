/*
 * Table value of LookupTables (IBinaryReader); reads a fixext2: type code and data.
 */
using System;

namespace Ledger;

internal sealed partial class FixExt2Data : IBinaryReader
{
    internal static readonly FixExt2Data Value = new();

    public BinaryValue Read(byte[] buffer, int offset, out int length)
    {
        var size = 2;
        var data = new byte[size];
        Buffer.BlockCopy(buffer, offset + 2, data, 0, size);
        length = 2 + data.Length;
        return new BinaryValue((sbyte)buffer[offset + 1], data);
    }
}
