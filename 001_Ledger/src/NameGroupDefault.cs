/*
 * Call proxy; clears a label group variable to the empty group.
 */
namespace Ledger;

internal static partial class NameGroupDefault
{
    internal static void Reset(ref NameGroup group) => group = default;
}
