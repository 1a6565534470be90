/*
 * Holds one stored revision: two long keys, an optional alias and the content bytes, which may be
 * compressed. The read hash and identifier are fixed at construction, while the keys, alias and
 * bytes can still be set afterwards.
 */
#nullable enable

namespace Ledger;

/// <summary>
///     A POCO used to store contents (which may or may not be compressed).
/// </summary>
public sealed class RevisionRecord : ZipKey
{
    /// <summary>
    ///     Gets or sets the revision key.
    /// </summary>
    public long RevisionKey
    {
        get => revisionKey;
        set => revisionKey = value;
    }

    private long revisionKey;

    /// <summary>
    ///     Gets or sets the transition key.
    /// </summary>
    public long TransitionKey
    {
        get => transitionKey;
        set => transitionKey = value;
    }
    private long transitionKey;

    /// <summary>
    ///     Gets or sets the alias.
    /// </summary>
    public string? Alias
    {
        get => alias;
        set => alias = value;
    }

    private string? alias;

    /// <summary>
    ///     Gets or sets the Zip.
    /// </summary>
    public byte[] Zip
    {
        get => zip;
        set => zip = value;
    }
    /// <summary>
    /// Not initialised here; the constructor is the only place that gives it a value before it is
    /// first read.
    /// </summary>
    private byte[] zip;

    /// <summary>
    ///     Gets a value that indicates the PCR hash code.
    /// </summary>
    public static int PcrHash => EmbeddedData.ReadInt32(18048);

    /// <summary>
    ///     Gets whatever was passed as a Read Hash.
    /// </summary>
    public int ReadHash => readHash;

    /// <summary>
    /// Set only by the constructor, and 0 when the caller passes no value.
    /// </summary>
    private readonly int readHash;

    /// <summary>
    ///     Gets the LinearId8.
    /// </summary>
    public string LinearId8 => linearId8;

    /// <summary>
    /// Set only by the constructor, and the literal IDENTITY when the argument is omitted.
    /// </summary>
    private readonly string linearId8;

    /// <summary>
    /// Constructs a new <see cref="RevisionRecord"/>.
    /// </summary>
    public RevisionRecord(long revisionKey, long transitionKey, string? alias, byte[] zip, int readHash = 0, string linearId8 = "IDENTITY")
    {
        RevisionKey = revisionKey;
        TransitionKey = transitionKey;
        Alias = alias;
        // Stores the array reference as given, so later changes to the caller's array show through
        // Zip.
        Zip = zip;
        this.readHash = readHash;
        this.linearId8 = linearId8;
    }
}
