/*
 * Table value of LookupTables (IBinaryReader); reads an ext16 (length in two big-endian bytes): type code and data.
 */
using System;

namespace Ledger;

internal sealed partial class Ext16Data : IBinaryReader
{
    internal static readonly Ext16Data Value = new();

    public BinaryValue Read(byte[] buffer, int offset, out int length)
    {
        var size = BigEndian.ReadUInt16(buffer, offset + 1);
        var data = new byte[size];
        Buffer.BlockCopy(buffer, offset + 4, data, 0, size);
        length = 4 + data.Length;
        return new BinaryValue((sbyte)buffer[offset + 3], data);
    }
}
