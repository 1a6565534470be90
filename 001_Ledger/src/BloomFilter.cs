/*
 * Call proxy; compares two Features by their typed comparison.
 */
namespace Ledger;

internal static partial class BloomFilter
{
    internal static int Invoke(Feature feature, IFieldDescriptor2 other) => feature.CompareTo(other);
}
