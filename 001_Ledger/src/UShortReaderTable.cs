/*
 * Call proxy; creates LookupTables' table of IUShortReader readers, one slot per format code.
 */
namespace Ledger;

internal static partial class UShortReaderTable
{
    internal static IUShortReader[] Create(int size) => new IUShortReader[size];
}
