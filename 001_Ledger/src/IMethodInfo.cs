/*
 * The description of a remote program part (IMethodInfo).
 */
namespace Ledger;

public partial interface IMethodInfo
{
}
