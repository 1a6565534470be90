/*
 * Table value of LookupTables (ICheckable); default for codes that hold no boolean; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class Value003 : ICheckable
{
    internal static readonly Value003 Value = new();

    public bool Evaluate()
    {
        throw new InvalidOperationException("the code is not a boolean format");
    }
}
