/*
 * Call proxy; views a value as a catalog entry, or gives null.
 */
namespace Ledger;

internal static partial class CatalogCast
{
    internal static IProgramCatalog? TryCast(object value) => value as IProgramCatalog;
}
