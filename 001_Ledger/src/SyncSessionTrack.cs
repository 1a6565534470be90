/*
 * Call proxy; reads the track of a sync session.
 */
using BelteRia.Reference;

namespace Ledger;

internal static partial class SyncSessionTrack
{
    internal static Track Call(ISyncSession session) => session.Track;
}
