/*
 * Call proxy; reads the highest revision a program entry has seen.
 */
#nullable enable
namespace Ledger;

internal static partial class ProgramEntryRevised
{
    internal static long Call(IProgramEntry entry) => entry.Revised;
}
