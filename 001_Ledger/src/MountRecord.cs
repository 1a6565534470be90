/*
 * One page mounted for an appliance, as the id index (ApplianceIsolator) keeps it: the
 * appliance's mounting, flags and culture, the page's title and location, the owner (apparatus),
 * appliance and program ids, and when it was allocated; ordered by program id.
 */
using System;

namespace Ledger;

public sealed partial class MountRecord : IMountRecord, IComparable, IComparable<IMountRecord>
{
    public MountRecord(int readHash = 0, string linearId8 = "IDENTITY")
    {
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public ArityKind Mounting { get; set; }

    public bool Immutable { get; set; }

    public bool CsMeta { get; set; }

    public bool CsContent { get; set; }

    public string Culture { get; set; } = string.Empty;

    public string Title { get; set; } = string.Empty;

    public string Dictionary { get; set; } = string.Empty;

    public string ApparatusId { get; set; } = string.Empty;

    public string ApplianceId { get; set; } = string.Empty;

    public string ProgramId { get; set; } = string.Empty;

    public string Meta { get; set; } = string.Empty;

    public bool Transient { get; set; }

    public DateTime Allocated { get; set; }

    public long Latency { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }

    /// <summary>
    /// The id index keeps mount records sorted and lets one that compares equal replace the other,
    /// so a program is mounted for one appliance: records order by program id.
    /// </summary>
    public int CompareTo(IMountRecord? other) => other is null ? 1 : string.CompareOrdinal(ProgramId, other.ProgramId);

    public int CompareTo(object? value) => value is IMountRecord other ? CompareTo(other) : throw new ArgumentException("Argument must implement IMountRecord");
}
