/*
 * The registry dump ApiRouter decodes: the bootstraps and the profiles it stores, with a read
 * hash and a linear id fixed at construction.
 */
using System.Collections.Generic;
using BelteRia.Registry.Interfaces;

namespace Ledger;

public sealed partial class RegistrySet : IBootProfileSet
{
    public RegistrySet(IEnumerable<IBootStrap> bootStraps, IEnumerable<IProfile> profiles, int readHash = 0, string linearId8 = "IDENTITY")
    {
        BootStraps = bootStraps;
        Profiles = profiles;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public IEnumerable<IBootStrap> BootStraps { get; set; }

    public IEnumerable<IProfile> Profiles { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
