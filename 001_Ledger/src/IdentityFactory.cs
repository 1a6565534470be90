/*
 * Call proxy; turns an eight-character code into a ShortId.
 */
namespace Ledger;

internal static partial class IdentityFactory
{
    internal static global::BelteRia.Identity.ShortId Create(string code) => new global::BelteRia.Identity.ShortId(code);

    internal static global::BelteRia.Identity.ShortId Parse(string code) => Create(code);

    internal static global::BelteRia.Identity.ShortId FromCode(string code) => Create(code);

    internal static global::BelteRia.Identity.ShortId Describe(string code) => Create(code);

    internal static global::BelteRia.Identity.ShortId From(string code) => Create(code);

    internal static global::BelteRia.Identity.ShortId Resolve(string code) => Create(code);

    internal static global::BelteRia.Identity.ShortId Lookup(string code) => Create(code);

    internal static global::BelteRia.Identity.ShortId Apply(string code) => Create(code);

    internal static global::BelteRia.Identity.ShortId Get(string code) => Create(code);

    internal static global::BelteRia.Identity.ShortId Format(string code) => Create(code);

    internal static global::BelteRia.Identity.ShortId Build(string code) => Create(code);

    internal static global::BelteRia.Identity.ShortId Invoke(string code) => Create(code);
}
