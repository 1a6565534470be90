/*
 * Call proxy; reads the account of a program reference.
 */
namespace Ledger;

internal static partial class ProgramRefAccount
{
    internal static IAccountRecord? Get(IProgramRef program) => program.Account;
}
