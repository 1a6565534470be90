/*
 * Call proxy; the revision key of a deposit handle.
 */
namespace Ledger;

internal static partial class ModuleMarkerAC
{
    internal static long Invoke(DepositHandle handle) => handle.RevisionKey;
}
