/*
 * Call proxy; reads the start position (program key) of a fragment.
 */
namespace Ledger;

internal static partial class ProgramElementProgramKey
{
    internal static long Apply(IProgramElement fragment) => fragment.ProgramKey;

    internal static long Call(IProgramElement fragment) => fragment.ProgramKey;
}
