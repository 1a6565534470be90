/*
 * Call proxy; reads the depth of a depth node.
 */
namespace Ledger;

internal static partial class ModuleMarkerAF
{
    internal static int Invoke(DepthNode node) => node.Depth;
}
