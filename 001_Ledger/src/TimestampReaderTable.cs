/*
 * Call proxy; creates LookupTables' table of ITimestampReader readers, one slot per format code.
 */
namespace Ledger;

internal static partial class TimestampReaderTable
{
    internal static ITimestampReader[] Create(int size) => new ITimestampReader[size];
}
