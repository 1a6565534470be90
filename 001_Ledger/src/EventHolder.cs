/*
 * Call proxy; reads the program key of an instruction block.
 */
namespace Ledger;

internal static partial class EventHolder
{
    internal static long Invoke(InstructionBlock block) => block.ProgramKey;
}
