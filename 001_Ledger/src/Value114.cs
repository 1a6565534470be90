/*
 * Table value of LookupTables (ICheckable); the true code.
 */
namespace Ledger;

internal sealed partial class Value114 : ICheckable
{
    internal static readonly Value114 Value = new();

    public bool Evaluate()
    {
        return true;
    }
}
