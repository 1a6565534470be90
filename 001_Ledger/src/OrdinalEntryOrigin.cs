/*
 * Call proxy; reads the origin (the element's record key) of an ordinal entry.
 */
namespace Ledger;

internal static partial class OrdinalEntryOrigin
{
    internal static int Invoke(IOrdinalEntry entry) => entry.Origin;
}
