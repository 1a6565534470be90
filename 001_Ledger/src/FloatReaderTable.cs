/*
 * Call proxy; creates LookupTables' table of IFloatReader readers, one slot per format code.
 */
namespace Ledger;

internal static partial class FloatReaderTable
{
    internal static IFloatReader[] Create(int size) => new IFloatReader[size];
}
