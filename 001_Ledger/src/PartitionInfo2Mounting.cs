/*
 * Call proxy; reads how a memory partition is mounted.
 */
namespace Ledger;

internal static partial class PartitionInfo2Mounting
{
    internal static ArityKind Get(IPartitionInfo2 partition) => partition.Mounting;
}
