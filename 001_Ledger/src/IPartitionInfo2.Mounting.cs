/*
 * How a memory partition is mounted (PartitionMount holds it).
 */
namespace Ledger;

public partial interface IPartitionInfo2
{
    ArityKind Mounting { get; set; }
}
