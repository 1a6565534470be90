/*
 * Call proxy; reads the model tags of a record envelope.
 */
namespace Ledger;

internal static partial class RecordEnvelopeModelTags
{
    internal static System.Collections.Generic.IEnumerable<ITagValue2> Invoke(IRecordEnvelope envelope) => envelope.ModelTags;
}
