/*
 * Call proxy; reads the feed of a field descriptor.
 */
namespace Ledger;

internal static partial class FieldDescriptor2Feed
{
    internal static IExtractorNode Invoke(IFieldDescriptor2 feature) => feature.Feed;
}
