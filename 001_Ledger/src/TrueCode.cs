/*
 * Table value of LookupTables (ICheckable); the true code.
 */
namespace Ledger;

internal sealed partial class TrueCode : ICheckable
{
    internal static readonly TrueCode Value = new();

    public bool Evaluate()
    {
        return true;
    }
}
