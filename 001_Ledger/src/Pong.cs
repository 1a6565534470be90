/*
 * The answer to a ping (the "Pong" contract), with a read hash and a linear id fixed at
 * construction.
 */
namespace Ledger;

public sealed partial class Pong : IPong
{
    public Pong(string realm, string realmId, long utcTicks, BelteRia.Reference.Track track, int readHash = 0, string linearId8 = "IDENTITY")
    {
        Realm = realm;
        RealmId = realmId;
        UtcTicks = utcTicks;
        Track = track;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public string Realm { get; set; }

    public string RealmId { get; set; }

    public long UtcTicks { get; set; }

    public BelteRia.Reference.Track Track { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
