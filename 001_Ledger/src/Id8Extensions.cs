/*
 * Reads an eight-character id text as a ShortId.
 */
namespace Ledger;

public static partial class Id8Extensions
{
    public static global::BelteRia.Identity.ShortId ToId8(this string text) => new global::BelteRia.Identity.ShortId(text);
}
