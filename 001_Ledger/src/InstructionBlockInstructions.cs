/*
 * Call proxy; reads the record headers (instructions) of an instruction block.
 */
namespace Ledger;

internal static partial class InstructionBlockInstructions
{
    internal static System.Collections.Generic.IEnumerable<IRecordHeader> Invoke(InstructionBlock block) => block.Instructions;
}
