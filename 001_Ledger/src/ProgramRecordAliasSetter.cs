/*
 * Call proxy; sets the alias of a program record.
 */
namespace Ledger;

internal static partial class ProgramRecordAliasSetter
{
    internal static void Invoke(ProgramRecord record, string alias) => record.Alias = alias;
}
