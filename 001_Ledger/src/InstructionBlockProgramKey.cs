/*
 * Call proxy; reads the program key of an instruction block.
 */
namespace Ledger;

internal static partial class InstructionBlockProgramKey
{
    internal static long Invoke(InstructionBlock block) => block.ProgramKey;
}
