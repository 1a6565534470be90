/*
 * Call proxy; the wire form (Revision) of a transaction revision.
 */
namespace Ledger;

internal static partial class RevisionConverter
{
    internal static Revision Convert(ITransactionRecord record) => record as Revision ?? new Revision(record.ConsensusProgram, record.Acidity, record.ConsensusTime, record.ConsensusTicks, 0, record.LinearId8);
}
