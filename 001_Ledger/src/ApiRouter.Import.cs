/*
 * The two steps ApiRouter.Configure calls for each settings entry. ImportInBackground mounts
 * the entry's pages for its appliance in the id index (so TryGet finds the appliance, and Advance
 * the appliance of each page's program) and then, on a background task, primes the writer host
 * with every page's files and allocates a writer for the appliance; the settings' wait flag makes
 * Configure wait for it. CreateUriEntries gives a page's partitions, one per archive entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BelteRia.Identity;
using Microsoft.Extensions.Logging;

namespace Ledger;

public sealed partial class ApiRouter
{
    private static void ImportInBackground(ApiRouter router, ApplianceProfile profile, bool wait, CancellationToken cancellationToken)
    {
        var mounts = new List<IMountRecord>();
        foreach (IAllocationRecord allocation in profile.Allocations)
        {
            string programId = allocation.Type.LinearId8;
            mounts.Add(new MountRecord
            {
                Mounting = profile.Mounting,
                CsMeta = profile.CsMeta,
                CsContent = profile.CsContent,
                Culture = profile.Culture.Name,
                Title = allocation.Context,
                Meta = allocation.Type.Location,
                ApparatusId = ShortIdToString.Format(allocation.Requester),
                ApplianceId = ShortIdToString.Format(profile.ApplianceId),
                // The index matches program keys against the formatted id.
                ProgramId = ShortId.TryParse(programId, out ShortId id) ? ShortIdToString.Format(id) : programId,
                Allocated = DateTime.UtcNow,
            });
        }
        router.idIndex.Isolate(profile.ApplianceId, mounts);

        IWriterHost host = ClusterClientTransactor.Invoke(router);
        Task import = Task.Run(() =>
        {
            foreach (IAllocationRecord allocation in profile.Allocations)
            {
                cancellationToken.ThrowIfCancellationRequested();
                host.Prime(allocation.Applicable);
            }
            host.Allocate(host.CreateDiscoWriter(profile.ApplianceId, profile.Culture, profile.Mounting, profile.CsMeta, profile.CsContent));
        }, cancellationToken);
        if (wait)
        {
            import.Wait(cancellationToken);
        }
        else
        {
            import.ContinueWith(failed => router.logger.LogError(failed.Exception, "Import of appliance {Appliance} failed", profile.ApplianceId.ToString()),
                TaskContinuationOptions.OnlyOnFaulted);
        }
    }

    private static IEnumerable<IPartitionInfo> CreateUriEntries(ShortId settingsId, IPageRecord page)
    {
        var partitions = new List<IPartitionInfo>();
        foreach (IArchiveEntry entry in page.Archives)
        {
            partitions.Add(new SpreadKey(settingsId, ShortId.Parse(entry.EntityId),
                new Uri(Path.GetFullPath(Path.Combine(page.Location, entry.Path, entry.Archive))), entry.Modulus));
        }
        return partitions;
    }
}
