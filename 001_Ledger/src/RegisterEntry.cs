/*
 * A numbered text entry, ordered by Key with IntKeyComparer or by Value with the culture text
 * comparers.
 */
namespace Ledger;

public sealed class RegisterEntry : IKeyValueEntry
{
    public RegisterEntry(
        int key,
        string value,
        int readHash = default,
        string linearId8 = "IDENTITY"
        )
    {
        Key = key;
        Value = value;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    /// <summary>
    /// Key-only form: Value becomes empty rather than null, and ReadHash is read from EmbeddedData
    /// instead of defaulting to 0.
    /// </summary>
    internal RegisterEntry(int key)
    {
        Key = key;
        Value = string.Empty;
        ReadHash = EmbeddedData.ReadInt32(9668);
        LinearId8 = "IDENTITY";
    }

    public int Key { get; set; }

    public string Value { get; set; }

    public static int PcrHash => EmbeddedData.ReadInt32(9664);

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
