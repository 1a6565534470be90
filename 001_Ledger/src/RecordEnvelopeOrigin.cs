/*
 * Call proxy; reads the origin id of a record envelope.
 */
namespace Ledger;

internal static partial class RecordEnvelopeOrigin
{
    internal static string Invoke(IRecordEnvelope envelope) => envelope.Origin;
    internal static string Get(IRecordEnvelope envelope) => Invoke(envelope);
}
