/*
 * The copy that SqlColumnDescriptor.AddAttribute stores, so later changes to the column
 * passed in do not reach the entity's Primary list.
 */
namespace Ledger;

public sealed partial class ColumnMetadata
{
    public object HardCopy() => MemberwiseClone();
}
