/*
 * Call proxy; reads the program key of a pulled sync batch.
 */
namespace Ledger;

internal static partial class SyncSession2ProgramKey
{
    internal static long Call(ISyncSession2 batch) => batch.ProgramKey;
}
