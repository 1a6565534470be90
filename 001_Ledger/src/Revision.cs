/*
 * One transaction revision: the consensus program id, its state, the consensus time and
 * ticks, with a read hash and a linear id fixed at construction.
 */
namespace Ledger;

public sealed partial class Revision : ITransactionRecord
{
    public Revision(string consensusProgram, BelteRia.Reference.Acidity acidity, System.DateTime consensusTime, long consensusTicks, int readHash = 0, string linearId8 = "IDENTITY")
    {
        ConsensusProgram = consensusProgram;
        Acidity = acidity;
        ConsensusTime = consensusTime;
        ConsensusTicks = consensusTicks;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public string ConsensusProgram { get; set; }

    public BelteRia.Reference.Acidity Acidity { get; set; }

    public System.DateTime ConsensusTime { get; set; }

    public long ConsensusTicks { get; set; }

    public long Counter => ConsensusTicks;

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
