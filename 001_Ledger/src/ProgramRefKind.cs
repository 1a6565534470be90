/*
 * Call proxy; reads the kind of a program reference.
 */
namespace Ledger;

internal static partial class ProgramRefKind
{
    internal static FlagKind Get(IProgramRef program) => program.Kind;
}
