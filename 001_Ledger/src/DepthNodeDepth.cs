/*
 * Call proxy; reads the depth of a depth node.
 */
namespace Ledger;

internal static partial class DepthNodeDepth
{
    internal static int Invoke(DepthNode node) => node.Depth;
}
