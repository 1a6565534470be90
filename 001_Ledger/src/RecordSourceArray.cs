/*
 * Call proxy; creates a record source array of a given length.
 */
namespace Ledger;

internal static partial class RecordSourceArray
{
    internal static IRecordSource[] Create(int length) => new IRecordSource[length];
}
