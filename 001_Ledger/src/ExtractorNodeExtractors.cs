/*
 * Call proxy; reads the extractors a feed keeps (its features' cursors).
 */
namespace Ledger;

internal static partial class ExtractorNodeExtractors
{
    internal static System.Collections.Generic.ICollection<CursorBase> Get(IExtractorNode feed) => feed.Extractors;
    internal static System.Collections.Generic.IEnumerable<CursorBase> Invoke(IExtractorNode feed) => feed.Extractors;
}
