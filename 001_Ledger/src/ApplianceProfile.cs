/*
 * What ApiRouter.Configure hands to a background import for one execution settings entry:
 * the appliance (the settings' id), its culture, its meta and content flags, its track, the
 * mounting of its memory partition and one allocation per page.
 */
using System.Collections.Generic;
using System.Globalization;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

public sealed partial class ApplianceProfile
{
    public ApplianceProfile(ShortId applianceId, CultureInfo culture, bool csMeta, bool csContent, Track track, ArityKind mounting, IEnumerable<IAllocationRecord> allocations)
    {
        ApplianceId = applianceId;
        Culture = culture;
        CsMeta = csMeta;
        CsContent = csContent;
        Track = track;
        Mounting = mounting;
        Allocations = allocations;
    }

    public ShortId ApplianceId { get; }

    public CultureInfo Culture { get; }

    public bool CsMeta { get; }

    public bool CsContent { get; }

    public Track Track { get; }

    public ArityKind Mounting { get; }

    public IEnumerable<IAllocationRecord> Allocations { get; }
}
