/*
 * Pairs an existing IBootStrap with a Compress setting and exposes both as settable properties.
 * Like the other configuration types, it carries a static PcrHash read from embedded data and
 * per-instance ReadHash and LinearId8 values.
 */
#nullable enable
using BelteRia.Reference;
using BelteRia.Registry.Interfaces;

namespace Ledger;

public sealed class CompressedBootStrap : IBootConfig
{
    private BelteRia.Registry.Interfaces.IBootStrap bootStrap;
    private BelteRia.Reference.Compress compress;
    private readonly int readHash;
    private readonly string linearId8;
    public BelteRia.Registry.Interfaces.IBootStrap BootStrap
    {
        get => this.bootStrap;
        set => this.bootStrap = value;
    }
    public BelteRia.Reference.Compress Compress
    {
        get => this.compress;
        set => this.compress = value;
    }

    public static int PcrHash => EmbeddedData.ReadInt32(648);
    public int ReadHash => readHash;
    public string LinearId8 => linearId8;

    public CompressedBootStrap(
        BelteRia.Registry.Interfaces.IBootStrap bootStrap,
        BelteRia.Reference.Compress compress,
        int readHash = 0,
        string linearId8 = "IDENTITY"
    )
    {
        // Both values go through helper Call methods that receive the instance, rather than being
        // assigned to the fields directly.
        CompressedBootStrapBootStrapSetter.Call(this, bootStrap);
        CompressHolder.Call(this, compress);
        this.readHash = readHash;
        this.linearId8 = linearId8;
    }
}
