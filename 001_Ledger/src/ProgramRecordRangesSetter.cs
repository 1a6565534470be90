/*
 * Call proxy; sets the ranges of a program record.
 */
namespace Ledger;

internal static partial class ProgramRecordRangesSetter
{
    internal static void Invoke(ProgramRecord record, System.Collections.Generic.IEnumerable<INumeratorRange> ranges) => record.Ranges = ranges;
}
