/*
 * A sync request on the wire (the ISyncKeyed contract): a sync key and a program key, with a
 * read hash and a linear id fixed at construction.
 */
namespace Ledger;

public sealed partial class SyncRecord : ISyncKeyed
{
    public SyncRecord(long syncKey, long programKey, int readHash = 0, string linearId8 = "IDENTITY")
    {
        SyncKey = syncKey;
        ProgramKey = programKey;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public long SyncKey { get; set; }

    public long ProgramKey { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
