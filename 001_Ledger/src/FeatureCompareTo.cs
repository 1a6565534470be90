/*
 * Call proxy; compares two Features by their typed comparison.
 */
namespace Ledger;

internal static partial class FeatureCompareTo
{
    internal static int Invoke(Feature feature, IFieldDescriptor2 other) => feature.CompareTo(other);
}
