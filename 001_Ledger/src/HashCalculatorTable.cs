/*
 * Call proxy; creates LookupTables' table of IHashCalculator readers, one slot per format code.
 */
namespace Ledger;

internal static partial class HashCalculatorTable
{
    internal static IHashCalculator[] Create(int size) => new IHashCalculator[size];
}
