/*
 * Call proxy; reads the origin (the element's record key) of an ordinal entry.
 */
namespace Ledger;

internal static partial class IconToken
{
    internal static int Invoke(IOrdinalEntry entry) => entry.Origin;
}
