/*
 * Table value of LookupTables (ICheckable); the false code.
 */
namespace Ledger;

internal sealed partial class Value113 : ICheckable
{
    internal static readonly Value113 Value = new();

    public bool Evaluate()
    {
        return false;
    }
}
