/*
 * Table value of LookupTables (IDoubleReader); default for codes that hold no double; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class Value009 : IDoubleReader
{
    internal static readonly Value009 Value = new();

    public double Read(byte[] buffer, int offset, out int length)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a double format");
    }
}
