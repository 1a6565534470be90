/*
 * Turns field names into one composed cursor over the planner's data. Each name must resolve
 * through the planner to exactly one contract node, matched case-sensitively; a missing or
 * ambiguous name throws and no cursor is built. Each resolved node then yields a cache entry
 * holding its label and a cursor at its position within its parent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BelteRia.Identity;
namespace Ledger;

public sealed class QueryBuilder {
    public static ComposedCursor BuildQuery(IQueryPlanner a, ShortId b, IEnumerable<string> e) {
        LocalizedCatalog aspect = new LocalizedCatalog(a.Culture(), EmbeddedData.ReadInt32(33528) != 0);
        Collection<CacheEntry> collection = [];
        // Starts from an embedded value and grows by an embedded step before each entry is built,
        // so every entry gets its own order number.
        int order = EmbeddedData.ReadInt32(33532);
        foreach (string k in e) {
            IDescriptor? project = a.Apply(a.Compose(k, k));
            if (project == null) {
                throw new ApplicationException("Projector.Projection '" + k + "' comparison not found, match is case sensitive");
            }

            List<IContractNode> list = new List<IContractNode>(project.Items());
            if (list.Count > 1) {
                throw new ApplicationException($"Projector.Projection '{k}' is ambiguous, {list.Count} matches found");
            }

            IContractNode node = list[0];
            // A node with no index in its parent throws an incident, because a cursor position
            // can't be made without one.
            int? num = node.GetParent().FindFieldIndex(node);
            if (!num.HasValue) {
                throw new IncidentException(IdentityFactory.Create("R6PG5R53"), []);
            }

            int value = num.GetValueOrDefault();
            collection.Add(new CacheEntry(ElementRegistryRegister.Call(aspect, b, ShortId.CreateRandom(), node.Label(), ShortId.CreateRandom(), order = order + EmbeddedData.ReadInt32(33552)), node.Label(), node.CreateCursor(value)));
        }

        // The cursor shares the catalog built above and takes its read-only flag from the planner.
        return new ComposedCursor(aspect, collection, a.IsReadOnly());
    }
}
