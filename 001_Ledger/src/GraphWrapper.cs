/*
 * Call proxy; the wire form of a bound graph (the GraphSource2 a binding returns).
 */
using BelteRia.Bind.Interfaces;

namespace Ledger;

internal static partial class GraphWrapper
{
    internal static GraphSource2 GetLink(IGraph graph) => (GraphSource2)graph;
    internal static GraphSource2 Wrap(IGraph graph) => (GraphSource2)graph;
    internal static GraphSource2 Convert(IGraph graph) => (GraphSource2)graph;
}
