/*
 * Call proxy; formats an id as text.
 */
namespace Ledger;

internal static partial class IdFormatter
{
    internal static string Parse(global::BelteRia.Identity.ShortId id) => id.ToString();
}
