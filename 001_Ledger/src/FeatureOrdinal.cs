/*
 * Call proxy; reads the ordinal of a Feature.
 */
namespace Ledger;

internal static partial class FeatureOrdinal
{
    internal static int Invoke(Feature feature) => feature.Ordinal;
}
