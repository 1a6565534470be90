/*
 * The information of a program.
 */
namespace Ledger;

public partial interface IProgramInfo
{
}
