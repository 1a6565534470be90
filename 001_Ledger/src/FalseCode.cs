/*
 * Table value of LookupTables (ICheckable); the false code.
 */
namespace Ledger;

internal sealed partial class FalseCode : ICheckable
{
    internal static readonly FalseCode Value = new();

    public bool Evaluate()
    {
        return false;
    }
}
