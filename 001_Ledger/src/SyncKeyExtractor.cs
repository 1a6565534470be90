/*
 * Call proxy; the wire form (SyncRecord) of a sync request.
 */
namespace Ledger;

internal static partial class SyncKeyExtractor
{
    internal static SyncRecord Extract(ISyncKeyed request) => request as SyncRecord ?? new SyncRecord(request.SyncKey, request.ProgramKey, request.ReadHash, request.LinearId8);
}
