/*
 * Gap: a reference to a program.
 */
namespace Ledger;

public partial interface IProgramRef
{
}
