/*
 * Call proxy; the program key of a keyed content.
 */
namespace Ledger;

internal static partial class ProgramKeyedProgramKey
{
    internal static long Invoke(IProgramKeyed keyed) => keyed.ProgramKey;

    internal static long Apply(IProgramKeyed keyed) => keyed.ProgramKey;
}
