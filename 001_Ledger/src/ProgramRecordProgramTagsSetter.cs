/*
 * Call proxy; sets the program tags of a program record.
 */
namespace Ledger;

internal static partial class ProgramRecordProgramTagsSetter
{
    internal static void Invoke(ProgramRecord record, System.Collections.Generic.IEnumerable<IKeyValue> programTags) => record.ProgramTags = programTags;
}
