/*
 * Call proxy; reads the ordinal of a field descriptor.
 */
namespace Ledger;

internal static partial class FieldDescriptor2Ordinal
{
    internal static int Get(IFieldDescriptor2 feature) => feature.Ordinal;
}
