/*
 * Call proxy; reads the second position (element key) of a fragment.
 */
namespace Ledger;

internal static partial class ProgramElementElementKey
{
    internal static long Apply(IProgramElement fragment) => fragment.ElementKey;

    internal static long Call(IProgramElement fragment) => fragment.ElementKey;
}
