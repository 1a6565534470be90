/*
 * Call proxy; reads the program tags of a record envelope.
 */
namespace Ledger;

internal static partial class RecordEnvelopeProgramTags
{
    internal static System.Collections.Generic.IEnumerable<IKeyValue> Invoke(IRecordEnvelope envelope) => envelope.ProgramTags;
}
