/*
 * Table value of LookupTables (IBinaryReader); reads an ext32 (length in four big-endian bytes): type code and data.
 */
using System;

namespace Ledger;

internal sealed partial class Ext32Data : IBinaryReader
{
    internal static readonly Ext32Data Value = new();

    public BinaryValue Read(byte[] buffer, int offset, out int length)
    {
        var size = checked((int)BigEndian.ReadUInt32(buffer, offset + 1));
        var data = new byte[size];
        Buffer.BlockCopy(buffer, offset + 6, data, 0, size);
        length = 6 + data.Length;
        return new BinaryValue((sbyte)buffer[offset + 5], data);
    }
}
