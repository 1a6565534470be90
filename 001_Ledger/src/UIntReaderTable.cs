/*
 * Call proxy; creates LookupTables' table of IUIntReader readers, one slot per format code.
 */
namespace Ledger;

internal static partial class UIntReaderTable
{
    internal static IUIntReader[] Create(int size) => new IUIntReader[size];
}
