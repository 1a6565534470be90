/*
 * Call proxy; sets the primary (root) field of a feed (GraphLoader).
 */
namespace Ledger;

internal static partial class ExtractorNodePrimarySetter
{
    internal static void Invoke(IExtractorNode feed, IContractNode primary) => feed.Primary = primary;
}
