/*
 * Call proxy; the inward links of a feed, where its child feeds hang (GraphLoader).
 */
namespace Ledger;

internal static partial class ExtractorNodeInwards
{
    internal static System.Collections.Generic.ICollection<InwardLink> Invoke(IExtractorNode feed) => feed.Inwards;
}
