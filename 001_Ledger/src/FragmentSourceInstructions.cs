/*
 * Call proxy; reads the record list of a fragment block.
 */
namespace Ledger;

internal static partial class FragmentSourceInstructions
{
    internal static System.Collections.Generic.List<IRecordHeader> Invoke(IFragmentSource source) => source.Instructions;
}
