/*
 * Carries one entrant extension record: a discriminator key, the entrant bytes, an ordinal and the
 * extension, all settable, plus a read hash and linear id fixed at construction.
 */
using BelteRia.Acid;
using BelteRia.Acid.Interfaces;
using BelteRia.Reference;

namespace Ledger;

public sealed class ExtensionEntry : IEntrantRecord
{
    private long _discriminatorKey;
    private byte[] _entrant;
    private short _ordinal;
    private Extension _extension;
    private readonly int _readHash;
    private readonly string _linearId8;

    public ExtensionEntry(long discriminatorKey, byte[] entrant, short ordinal, Extension extension, int readHash = 0, string linearId8 = "IDENTITY")
    {
        DiscriminatorKey = discriminatorKey;
        // The array reference is stored as given, so later changes the caller makes to the same
        // array show through Entrant.
        Entrant = entrant;
        Ordinal = ordinal;
        Extension = extension;
        _readHash = readHash;
        _linearId8 = linearId8;
    }

    public long DiscriminatorKey
    {
        get => _discriminatorKey;
        set => _discriminatorKey = value;
    }

    public byte[] Entrant
    {
        get => _entrant;
        set => _entrant = value;
    }

    public short Ordinal
    {
        get => _ordinal;
        set => _ordinal = value;
    }

    public Extension Extension
    {
        get => _extension;
        set => _extension = value;
    }

    /// <summary>
    /// Static, so every entry reports the same value, read from embedded data on each access rather
    /// than cached.
    /// </summary>
    public static int PcrHash => EmbeddedData.ReadInt32(39784);
    public int ReadHash => _readHash;
    public string LinearId8 => _linearId8;
}
