/*
 * Call proxy; reads the formal name of a record envelope.
 */
namespace Ledger;

internal static partial class RecordEnvelopeFormal
{
    internal static string Invoke(IRecordEnvelope envelope) => envelope.Formal;
}
