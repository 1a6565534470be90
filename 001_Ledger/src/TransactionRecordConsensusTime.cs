/*
 * Call proxy; reads the consensus time of a revision record.
 */
namespace Ledger;

internal static partial class TransactionRecordConsensusTime
{
    internal static System.DateTime Call(ITransactionRecord revision) => revision.ConsensusTime;

    internal static System.DateTime Get(ITransactionRecord revision) => revision.ConsensusTime;
}
