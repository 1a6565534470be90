/*
 * Call proxy; reads the ordinal of a Feature.
 */
namespace Ledger;

internal static partial class InternalHolder14
{
    internal static int Invoke(Feature feature) => feature.Ordinal;
}
