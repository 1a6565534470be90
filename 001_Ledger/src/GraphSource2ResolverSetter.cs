/*
 * Call proxy; attaches a resolver to a graph.
 */
using BelteRia.Bind.Interfaces;

namespace Ledger;

internal static partial class GraphSource2ResolverSetter
{
    internal static void Get(GraphSource2 graph, IResolver resolver) => graph.Resolver = resolver;
}
