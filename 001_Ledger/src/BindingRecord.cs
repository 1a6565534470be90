using BelteRia.Bind.Interfaces;
using BelteRia.Reference;

namespace Ledger;

/// <summary>
/// Replicated signal label.
/// </summary>
public sealed class BindingRecord(
    int pcr,
    int pmr,
    byte[] binary,
    Compress compress,
    bool forwarded,
    string? transactId,
    string? realmId,
    int i64Hash = 0,
    string linearId8 = "IDENTITY")
    : IInvokeApi
{
    /// <summary>
    /// PCR value.
    /// </summary>
    public int Pcr { get; set; } = pcr;

    /// <summary>
    /// PMR value.
    /// </summary>
    public int Pmr { get; set; } = pmr;

    /// <summary>
    /// Payload.
    /// </summary>
    public byte[] Binary { get; set; } = binary;

    /// <summary>
    /// Compression of the payload.
    /// </summary>
    public Compress Compress { get; set; } = compress;

    /// <summary>
    /// Whether the call was forwarded.
    /// </summary>
    public bool Forwarded { get; set; } = forwarded;

    /// <summary>
    /// Transaction identifier.
    /// </summary>
    public string? TransactId { get; set; } = transactId;

    /// <summary>
    /// Realm identifier.
    /// </summary>
    public string? RealmId { get; set; } = realmId;

    /// <summary>
    /// PCR hash of this type.
    /// </summary>
    public static int PcrHash => EmbeddedData.ReadInt32(33316);

    /// <summary>
    /// Read hash.
    /// </summary>
    public int ReadHash => i64Hash;

    /// <summary>
    /// Linear identifier.
    /// </summary>
    public string LinearId8 => linearId8;
}
