/*
 * Call proxy; reads the program key of a pulled sync batch.
 */
namespace Ledger;

internal static partial class BatchToken
{
    internal static long Call(ISyncSession2 batch) => batch.ProgramKey;
}
