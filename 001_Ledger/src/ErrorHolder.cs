/*
 * Call proxy; synchronizes a sync session from a sync key.
 */
namespace Ledger;

internal static partial class ErrorHolder
{
    internal static ISyncSession2 Apply(ISyncSession2 session, long syncKey) => session.Synchronize(syncKey);
}
