/*
 * ApiRouter's IClusterClient.Boot and Start. Boot configures the router from a bootstrap as
 * from the profile it stands for (its strings, the realm it boots, its settings and accounts) and
 * marks it booted. Start begins synchronizing: every registered program (bundle) without a sync
 * session gets one from the writer host, kept sorted for Advance, and every session is advanced
 * once; the gate keeps two starts from running at once. The state (a timer's) is not used.
 */
using System.Threading;
using BelteRia.Identity;
using BelteRia.Registry.Interfaces;

namespace Ledger;

public sealed partial class ApiRouter
{
    public void Boot(IBootStrap bootStrap, ShortId id, CancellationToken cancellationToken)
    {
        Configure(new StoredProfile(bootStrap.Alias, bootStrap.Title, bootStrap.Dictionary, new RealmLocation(bootStrap.RealmId, null!),
            bootStrap.Configurations, bootStrap.Locations, bootStrap.ReadHash, bootStrap.LinearId8), id, cancellationToken);
        Booted = true;
    }

    public void Start(object? state, CancellationToken cancellationToken)
    {
        gate.Wait(cancellationToken);
        try
        {
            foreach (IArchiveService bundle in bundleEntries)
            {
                ISyncSession session = ClusterClientTransactor.Invoke(this).Parity(bundle.ProgramKey, bundle.Track, 0L, 0L, 0L);
                int index = fileRecords.BinarySearch(session);
                if (index < 0)
                {
                    fileRecords.Insert(~index, session);
                }
            }
            foreach (ISyncSession session in fileRecords.ToArray())
            {
                cancellationToken.ThrowIfCancellationRequested();
                Advance(session.ProgramKey, 0L);
            }
        }
        finally
        {
            gate.Release();
        }
    }
}
