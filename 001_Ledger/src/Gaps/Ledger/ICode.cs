/*
 * Gap: a code package: the archive a binder builds for a program.
 */
namespace Ledger;

public partial interface ICode
{
}
