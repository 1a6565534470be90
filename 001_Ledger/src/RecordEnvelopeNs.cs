/*
 * Call proxy; reads the namespace of a record envelope, the key of its alias.
 */
namespace Ledger;

internal static partial class RecordEnvelopeNs
{
    internal static string Invoke(IRecordEnvelope envelope) => envelope.Ns;
    internal static string Get(IRecordEnvelope envelope) => Invoke(envelope);
}
