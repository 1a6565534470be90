/*
 * Call proxy; writes an id as text in the given culture.
 */
#nullable enable
namespace Ledger;

internal static partial class StatusBarDefaults
{
    internal static string Invoke(ref global::BelteRia.Identity.ShortId id, global::System.IFormatProvider provider) => id.ToString(provider);
}
