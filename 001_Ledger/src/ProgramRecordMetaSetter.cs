/*
 * Call proxy; sets the meta flag of a program record.
 */
namespace Ledger;

internal static partial class ProgramRecordMetaSetter
{
    internal static void Invoke(ProgramRecord record, bool meta) => record.Meta = meta;
}
