/*
 * The sync session the writer host hands out (Parity): a program's track, sync key, synced
 * count and latency. Lock and Unlock take and give back the session's one slot.
 */
using System.Threading;
using BelteRia.Reference;

namespace Ledger;

public sealed partial class ParityKey : ISyncSession
{
    private readonly SemaphoreSlim slot = new SemaphoreSlim(1, 1);

    public ParityKey(long programKey)
    {
        ProgramKey = programKey;
    }

    public ParityKey(long programKey, Track track, long syncKey, long synced, long latency)
    {
        ProgramKey = programKey;
        Track = track;
        SyncKey = syncKey;
        Synced = synced;
        Latency = latency;
    }

    public long ProgramKey { get; }

    public Track Track { get; }

    public long SyncKey { get; set; }

    public long Synced { get; set; }

    public long Latency { get; }

    public void Lock() => slot.Wait();

    public void Unlock() => slot.Release();
}
