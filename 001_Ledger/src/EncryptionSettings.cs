/*
 * Carries an encryption mode, key and vector as settable properties, plus a read hash and
 * identifier fixed at construction; as in the connection settings, each of the first three
 * constructor arguments goes to a helper invoked with this instance.
 */
namespace
    Ledger;

public sealed class EncryptionSettings
:
    ICryptoSettings
{
    ToggleState2 crypto;
    byte[] key;
    byte[] vector;
    readonly int readHash;
    readonly string linearId8;

    public EncryptionSettings(ToggleState2 crypto, byte[] key, byte[] vector, int readHash = 0, string linearId8 = "IDENTITY")
    {
        EncryptionSettingsCryptoSetter.Invoke(this, crypto);
        KeyValidator.Invoke(this, key);
        EncryptionSettingsVectorSetter.Invoke(this, vector);
        this.readHash = readHash;
        this.linearId8 = linearId8;
    }

    public ToggleState2 Crypto
    {
        get => crypto;
        set => crypto = value;
    }

    public byte[] Key
    {
        get => key;
        set => key = value;
    }

    public byte[] Vector
    {
        get => vector;
        set => vector = value;
    }

    /// <summary>
    /// Static and shared by all instances, like the connection settings' value but read from a
    /// different position.
    /// </summary>
    public static int PcrHash => EmbeddedData.ReadInt32(816);

    public int ReadHash => readHash;

    public string LinearId8 => linearId8;
} //EncryptionSettings
