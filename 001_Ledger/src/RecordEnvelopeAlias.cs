/*
 * Call proxy; reads the alias of a record envelope.
 */
namespace Ledger;

internal static partial class RecordEnvelopeAlias
{
    internal static string Invoke(IRecordEnvelope envelope) => envelope.Alias;
}
