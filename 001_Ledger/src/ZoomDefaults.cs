/*
 * Call proxy; locks a sync session.
 */
namespace Ledger;

internal static partial class ZoomDefaults
{
    internal static void Call(ISyncSession session) => session.Lock();
}
