/*
 * Table value of LookupTables (IDoubleReader); default for codes that hold no double; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class NoDoubleDefault : IDoubleReader
{
    internal static readonly NoDoubleDefault Value = new();

    public double Read(byte[] buffer, int offset, out int length)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a double format");
    }
}
