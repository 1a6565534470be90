/*
 * Call proxy; reads the affiliate of an entity.
 */
namespace Ledger;

internal static partial class ModelEntityAffiliate
{
    internal static BelteRia.Reference.Affiliate Invoke(IModelEntity entity) => entity.Affiliate;
}
