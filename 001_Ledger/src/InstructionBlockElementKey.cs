/*
 * Call proxy; reads the element key of an instruction block.
 */
namespace Ledger;

internal static partial class InstructionBlockElementKey
{
    internal static long Invoke(InstructionBlock block) => block.ElementKey;
}
