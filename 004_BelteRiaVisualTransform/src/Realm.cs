namespace BelteRia.Visual.Transform;

/// <summary>
/// An existing realm found under a DataBank path (Compose dialog's realm list).
/// </summary>
public sealed class Realm
{
    public Realm(Uri path, string realmName, string realmId)
    {
        Path = path;
        RealmName = realmName;
        RealmId = realmId;
    }

    public Uri Path { get; }

    public string RealmName { get; }

    public string RealmId { get; }

    public override string ToString() => RealmName;
}
