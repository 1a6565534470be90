/*
 * Call proxy; turns an incident code into its id.
 */
namespace Ledger;

internal static partial class ErrorCatalog
{
    internal static global::BelteRia.Identity.ShortId Get(string code) => new global::BelteRia.Identity.ShortId(code);
    internal static global::BelteRia.Identity.ShortId GetMessage(string code) => Get(code);
}
