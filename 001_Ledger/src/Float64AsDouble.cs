/*
 * Table value of LookupTables (IDoubleReader); reads a float64 (code and eight big-endian bytes) as double.
 */
using System;

namespace Ledger;

internal sealed partial class Float64AsDouble : IDoubleReader
{
    internal static readonly Float64AsDouble Value = new();

    public double Read(byte[] buffer, int offset, out int length)
    {
        length = 9;
        return BitConverter.Int64BitsToDouble((long)BigEndian.ReadUInt64(buffer, offset + 1));
    }
}
