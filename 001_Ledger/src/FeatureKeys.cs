/*
 * Call proxy; reads the feed of a field descriptor.
 */
namespace Ledger;

internal static partial class FeatureKeys
{
    internal static IExtractorNode Invoke(IFieldDescriptor2 feature) => feature.Feed;
}
