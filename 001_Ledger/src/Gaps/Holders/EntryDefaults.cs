/*
 * Gap: call proxy; the unset fragment block.
 */
namespace Ledger;

internal static partial class EntryDefaults
{
    internal static readonly IFragmentSource Fragment = null;
}
