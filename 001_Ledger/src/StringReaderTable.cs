/*
 * Call proxy; creates LookupTables' table of IStringReader readers, one slot per format code.
 */
namespace Ledger;

internal static partial class StringReaderTable
{
    internal static IStringReader[] Create(int size) => new IStringReader[size];
}
