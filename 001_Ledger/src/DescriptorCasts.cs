#nullable enable
/*
 * Call proxy; views a value as a field descriptor, or gives null.
 */
namespace Ledger;

internal static partial class DescriptorCasts
{
    internal static IFieldDescriptor2? TryCast(object value) => value as IFieldDescriptor2;
}
