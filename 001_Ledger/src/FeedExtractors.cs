/*
 * Call proxy; reads the extractors a feed binds with its cursor.
 */
namespace Ledger;

internal static partial class FeedExtractors
{
    internal static System.Collections.Generic.IEnumerable<CursorBase> Invoke(IExtractorNode feed) => feed.Extractors;
}
