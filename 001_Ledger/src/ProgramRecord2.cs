/*
 * A deposit as the transaction code builds it: the program it goes to, the revision and
 * transition keys and the checksum, with a read hash and a linear id fixed at construction (the
 * fields of the "Deposit" contract).
 */
namespace Ledger;

public sealed partial class ProgramRecord2 : Deposit
{
    public ProgramRecord2(long programKey, long revisionKey, long transitionKey, byte[] checkSum, int readHash = 0, string linearId8 = "IDENTITY")
    {
        Denomination = programKey;
        RevisionKey = revisionKey;
        TransactionKey = transitionKey;
        AccountKey = checkSum;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public long RevisionKey { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
