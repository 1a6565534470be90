/*
 * The description of a remote program part (IOperationInfo).
 */
namespace Ledger;

public partial interface IOperationInfo
{
}
