/*
 * A transaction revision as the catalog and writers hand it out: the consensus program id,
 * its state, the consensus time and ticks. Counter is the ticks, by which revisions count.
 */
namespace Ledger;

public partial interface ITransactionRecord
{
    string ConsensusProgram { get; }

    BelteRia.Reference.Acidity Acidity { get; set; }

    System.DateTime ConsensusTime { get; }

    long ConsensusTicks { get; }

    long Counter { get; }

    string LinearId8 { get; }
}
