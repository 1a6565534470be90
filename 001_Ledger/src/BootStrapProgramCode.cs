/*
 * Call proxy; the program code ApiRouter writes a registry's bootstraps under.
 */
namespace Ledger;

internal static partial class BootStrapProgramCode
{
    internal static int Call() => ProgramIds.BootStrap;
}
