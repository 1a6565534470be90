/*
 * Call proxy; reads the key of an ordinal entry.
 */
namespace Ledger;

internal static partial class KeyOf
{
    internal static int Apply(IOrdinalEntry entry) => entry.Key;

    internal static int Invoke(IOrdinalEntry entry) => Apply(entry);
}
