/*
 * Call proxy; creates LookupTables' table of IDoubleReader readers, one slot per format code.
 */
namespace Ledger;

internal static partial class DoubleReaderTable
{
    internal static IDoubleReader[] Create(int size) => new IDoubleReader[size];
}
