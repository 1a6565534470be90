using BelteRia.Bind.Interfaces;
using BelteRia.Reference;

namespace Ledger;

/// <summary>
/// Latency limit.
/// </summary>
public sealed class LatencyRecord(
    int limit,
    Limitation limitation,
    int i64Hash = 0,
    string linearId8 = "IDENTITY")
    : ILatency
{
    /// <summary>
    /// Limit value.
    /// </summary>
    public int Limit { get; set; } = limit;

    /// <summary>
    /// Kind of limitation.
    /// </summary>
    public Limitation Limitation { get; set; } = limitation;

    /// <summary>
    /// PCR hash of this type.
    /// </summary>
    public static int PcrHash => EmbeddedData.ReadInt32(33320);

    /// <summary>
    /// Read hash.
    /// </summary>
    public int ReadHash => i64Hash;

    /// <summary>
    /// Linear identifier.
    /// </summary>
    public string LinearId8 => linearId8;
}
