/*
 * ReferenceRecord.IsLocked asks its AggLock which mode it is in.
 */
using BelteRia.Reference;

namespace Ledger;

internal static partial class AggLockModes
{
    internal static bool Spawn(this AggLock aggLock) => aggLock == AggLock.Spawn;

    internal static bool Host(this AggLock aggLock) => aggLock == AggLock.Host;

    internal static bool Bind(this AggLock aggLock) => aggLock == AggLock.Bind;
}
