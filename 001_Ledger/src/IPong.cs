/*
 * The answer to a ping: the realm name and id that answered, its UTC time in ticks and its
 * track (the fields of the "Pong" contract).
 */
namespace Ledger;

public partial interface IPong
{
    string Realm { get; set; }

    string RealmId { get; set; }

    long UtcTicks { get; set; }

    BelteRia.Reference.Track Track { get; set; }

    int ReadHash { get; }

    string LinearId8 { get; }
}
