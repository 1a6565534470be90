/*
 * Call proxy; reads the track of an archive service.
 */
using BelteRia.Reference;

namespace Ledger;

internal static partial class TrackConverter
{
    internal static Track Get(IArchiveService archive) => archive.Track;
    internal static Track Invoke(IArchiveService archive) => archive.Track;
}
