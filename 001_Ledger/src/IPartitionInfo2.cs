/*
 * The memory partition settings of an execution.
 */
namespace Ledger;

public partial interface IPartitionInfo2
{
}
