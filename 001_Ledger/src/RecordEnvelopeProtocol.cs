/*
 * Call proxy; reads the protocol of a record envelope.
 */
namespace Ledger;

internal static partial class RecordEnvelopeProtocol
{
    internal static byte Invoke(IRecordEnvelope envelope) => envelope.Protocol;
}
