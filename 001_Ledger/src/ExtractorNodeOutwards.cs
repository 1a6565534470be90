/*
 * Call proxy; reads the owners (outward descriptors) a feed records.
 */
namespace Ledger;

internal static partial class ExtractorNodeOutwards
{
    internal static System.Collections.Generic.ICollection<IFieldDescriptor3> Get(IExtractorNode feed) => feed.Outwards;
}
