/*
 * Call proxy; creates LookupTables' table of IIntReader readers, one slot per format code.
 */
namespace Ledger;

internal static partial class IntReaderTable
{
    internal static IIntReader[] Create(int size) => new IIntReader[size];
}
