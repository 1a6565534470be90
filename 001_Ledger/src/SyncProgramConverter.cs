/*
 * Call proxy; the wire form (SyncProgram) of a sync session.
 */
namespace Ledger;

internal static partial class SyncProgramConverter
{
    internal static SyncProgram Convert(ISyncSession2 session) => session as SyncProgram ?? new SyncProgram(session.ProgramKey, session.SyncKey, session.SyncTransactions, session.ReadHash, session.LinearId8);
}
