/*
 * Table value of LookupTables (IFloatReader); default for codes that hold no float; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class NoFloatDefault : IFloatReader
{
    internal static readonly NoFloatDefault Value = new();

    public float ReadSingle(byte[] buffer, int offset, out int read)
    {
        throw new InvalidOperationException($"code {buffer[offset]} is not a float format");
    }
}
