/*
 * Call proxy; reads the entities of a record envelope.
 */
namespace Ledger;

internal static partial class RecordEnvelopeEntities
{
    internal static System.Collections.Generic.IEnumerable<IModelEntity> Invoke(IRecordEnvelope envelope) => envelope.Entities;
    internal static System.Collections.Generic.IEnumerable<IModelEntity> Get(IRecordEnvelope envelope) => Invoke(envelope);
}
