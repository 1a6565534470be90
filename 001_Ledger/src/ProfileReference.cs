/*
 * A profile handed to a router to configure it (the IProfileBinding contract), with a read
 * hash and a linear id fixed at construction.
 */
using BelteRia.Reference;
using BelteRia.Registry.Interfaces;

namespace Ledger;

public sealed partial class ProfileReference : IProfileBinding
{
    public ProfileReference(IProfile profile, Compress compress, int readHash = 0, string linearId8 = "IDENTITY")
    {
        Profile = profile;
        Compress = compress;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public IProfile Profile { get; set; }

    public Compress Compress { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
