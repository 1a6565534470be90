/*
 * Call proxy; reads the program key of a keyed content.
 */
namespace Ledger;

internal static partial class SharedHolder502
{
    internal static long Invoke(IProgramKeyed keyed) => keyed.ProgramKey;
}
