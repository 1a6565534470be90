/*
 * Table value of LookupTables (IBinaryReader); reads an ext8 (length in one byte): type code and data.
 */
using System;

namespace Ledger;

internal sealed partial class Ext8Data : IBinaryReader
{
    internal static readonly Ext8Data Value = new();

    public BinaryValue Read(byte[] buffer, int offset, out int length)
    {
        var size = buffer[offset + 1];
        var data = new byte[size];
        Buffer.BlockCopy(buffer, offset + 3, data, 0, size);
        length = 3 + data.Length;
        return new BinaryValue((sbyte)buffer[offset + 2], data);
    }
}
