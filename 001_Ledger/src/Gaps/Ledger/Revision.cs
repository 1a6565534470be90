/*
 * Gap: one transaction revision: its id, state, effective time and transaction key, with a read
 * hash and a linear id fixed at construction. Revisions count by their transaction key.
 */
namespace Ledger;

public sealed partial class Revision : ITransactionRecord
{
    public Revision(string revisionId, BelteRia.Reference.Acidity acidity, System.DateTime effective, long transactionKey, int readHash = 0, string linearId8 = "IDENTITY")
    {
        RevisionId = revisionId;
        Acidity = acidity;
        Effective = effective;
        Counter = transactionKey;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public string RevisionId { get; set; }

    public BelteRia.Reference.Acidity Acidity { get; set; }

    public System.DateTime Effective { get; set; }

    public long Counter { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
