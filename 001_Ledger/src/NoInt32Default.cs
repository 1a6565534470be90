/*
 * Table value of LookupTables (IIntReader); default for codes that hold no int32; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class NoInt32Default : IIntReader
{
    internal static readonly NoInt32Default Value = new();

    public int ReadInt(byte[] buffer, int offset, out int bytesRead)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a int32 format");
    }
}
