/*
 * The program codes of the two records RealmClient reads from a registry or a realm: a
 * bootstrap and a stored profile, each the static PcrHash of its record type.
 */
namespace Ledger;

public static partial class ProgramIds
{
    public static int BootStrap => BootstrapConfig.PcrHash;

    public static int Profile => StoredProfile.PcrHash;
}
