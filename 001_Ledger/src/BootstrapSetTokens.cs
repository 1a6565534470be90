/*
 * Call proxy; the program code ApiRouter writes a registry's bootstraps under.
 */
namespace Ledger;

internal static partial class BootstrapSetTokens
{
    internal static int Call() => ProgramIds.BootStrap;
}
