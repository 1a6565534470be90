/*
 * Table value of LookupTables (ICheckable); default for codes that hold no boolean; it refuses them.
 */
using System;

namespace Ledger;

internal sealed partial class NoBooleanDefault : ICheckable
{
    internal static readonly NoBooleanDefault Value = new();

    public bool Evaluate()
    {
        throw new InvalidOperationException("the code is not a boolean format");
    }
}
