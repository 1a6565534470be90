/*
 * Call proxy; reads the id of a program reference.
 */
using BelteRia.Identity;

namespace Ledger;

internal static partial class ProgramRefId
{
    internal static ShortId Get(IProgramRef program) => program.Id;
}
