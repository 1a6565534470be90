/*
 * Call proxy; orders a catalog entry against another.
 */
namespace Ledger;

internal static partial class EntrantCompareTo
{
    internal static int Invoke(Entrant entrant, IProgramCatalog other) => entrant.CompareTo(other);
}
