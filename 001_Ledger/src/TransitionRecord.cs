/*
 * One transition recorded in a sync transaction: its transition key and checksum, with a
 * read hash and a linear id fixed at construction.
 */
namespace Ledger;

public sealed partial class TransitionRecord : ITransitionCheckpoint
{
    public TransitionRecord(long transitionKey, byte[] checkSum, int readHash = 0, string linearId8 = "IDENTITY")
    {
        TransitionKey = transitionKey;
        CheckSum = checkSum;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public long TransitionKey { get; set; }

    public byte[] CheckSum { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
