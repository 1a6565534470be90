/*
 * Call proxy; sets the model tags of a program record.
 */
namespace Ledger;

internal static partial class ProgramRecordModelTagsSetter
{
    internal static void Invoke(ProgramRecord record, System.Collections.Generic.IEnumerable<ITagValue2> modelTags) => record.ModelTags = modelTags;
}
