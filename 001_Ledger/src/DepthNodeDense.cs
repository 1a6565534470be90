/*
 * Call proxy; reads the children of a depth node.
 */
namespace Ledger;

internal static partial class DepthNodeDense
{
    internal static System.Collections.Generic.ICollection<ITreeNode> Invoke(DepthNode node) => node.Dense;
}
