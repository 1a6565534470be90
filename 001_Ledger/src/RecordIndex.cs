/*
 * Keeps catalogs in a list sorted by their comparison order and appends each resolved entry to the
 * catalog for its provider.
 */
#nullable enable
using System.Collections.Generic;

namespace Ledger
{
public sealed class RecordIndex : IRowProjector
{
    private readonly List<IProgramCatalog> catalogs = new List<IProgramCatalog>();

    public IEnumerable<IProgramCatalog> Project()
    {
        return catalogs;
    }

    public IProgramCatalog Resolve(IFieldProvider provider, IKeyValueEntry entry)
    {
        IProgramCatalog catalog = new Entrant(provider);
        int index = catalogs.BinarySearch(catalog);
        // The ~index form turns BinarySearch's not-found result into the insertion point, which
        // keeps the list sorted; otherwise the equal catalog already stored is reused.
        if (index < EmbeddedData.ReadInt32(38116))
            catalogs.Insert(~index, catalog);
        else
            catalog = catalogs[index];
        catalog.ListPrograms().Add(entry);
        return catalog;
    }
}
}
