/*
 * Whom an entity extends: Affiliate.BelteRia marks the principal entity of a model.
 */
namespace BelteRia.Reference;

public enum Affiliate
{
    None,
    BelteRia,
    Principal
}
