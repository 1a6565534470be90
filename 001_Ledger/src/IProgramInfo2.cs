/*
 * The description of a remote program part (IProgramInfo2).
 */
namespace Ledger;

public partial interface IProgramInfo2
{
}
