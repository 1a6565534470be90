/*
 * Where a profile boots from: the realm id and the account of its location (none for a
 * bootstrap, which is the realm itself; ApiRouter.Boot configures a bootstrap as such a profile).
 */
namespace Ledger;

public sealed partial class RealmLocation : IRealmLocation
{
    public RealmLocation(string realmId, IAccountRecord location, int readHash = 0, string linearId8 = "IDENTITY")
    {
        RealmId = realmId;
        Location = location;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public string RealmId { get; set; }

    public IAccountRecord Location { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
