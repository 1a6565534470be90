/*
 * Call proxy; sets the content flag of a program record.
 */
namespace Ledger;

internal static partial class ProgramRecordContentSetter
{
    internal static void Invoke(ProgramRecord record, bool content) => record.Content = content;
}
