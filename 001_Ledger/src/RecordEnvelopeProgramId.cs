/*
 * Call proxy; reads the program id of a record envelope.
 */
namespace Ledger;

internal static partial class RecordEnvelopeProgramId
{
    internal static string Invoke(IRecordEnvelope envelope) => envelope.ProgramId;
}
