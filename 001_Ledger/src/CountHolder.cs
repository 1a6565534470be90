/*
 * Call proxy; reads the count of a depth node.
 */
namespace Ledger;

internal static partial class CountHolder
{
    internal static long Invoke(DepthNode node) => node.Count;
}
