/*
 * Holds the parameters of one read request as an IReadApi object filled by a single constructor,
 * plus a type-wide hash read from embedded data.
 */
using System;
using System.Collections.Generic;
using BelteRia.Bind.Interfaces;
using BelteRia.Reference;

namespace Ledger;

public sealed class ReadQuery : IReadApi
{
    /// <summary>
    /// Assigns each argument to its property without checks, so null filters or latency and
    /// negative offset or extent pass through unchanged.
    /// </summary>
    public ReadQuery(int pcr, IEnumerable<IWhere> where, int offset, int extent, Isolation isolation, Consistency consistency, DateTime timeSlice, AggLock aggLock, Nibble nibble, ILatency latency, int readHash = 0, string linearId8 = "IDENTITY")
    {
        Pcr = pcr;
        Where = where;
        Offset = offset;
        Extent = extent;
        Isolation = isolation;
        Consistency = consistency;
        TimeSlice = timeSlice;
        AggLock = aggLock;
        Nibble = nibble;
        Latency = latency;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public int Pcr { get; set; }

    public IEnumerable<IWhere> Where { get; set; }

    public int Offset { get; set; }

    public int Extent { get; set; }

    public Isolation Isolation { get; set; }

    public Consistency Consistency { get; set; }

    public DateTime TimeSlice { get; set; }

    public AggLock AggLock { get; set; }

    public Nibble Nibble { get; set; }

    public ILatency Latency { get; set; }

    /// <summary>
    /// Static and evaluated on every access, so all instances share one value, read again each
    /// time.
    /// </summary>
    public static int PcrHash => EmbeddedData.ReadInt32(33556);

    /// <summary>
    /// Get-only, so this and LinearId8 stay fixed after construction, unlike the settable
    /// properties above.
    /// </summary>
    public int ReadHash { get; }

    public string LinearId8 { get; }
}
