/*
 * A boot strap paired with the compression it uses.
 */
namespace Ledger;

public partial interface IBootConfig
{
    BelteRia.Registry.Interfaces.IBootStrap BootStrap { get; }

    BelteRia.Reference.Compress Compress { get; }
}
