/*
 * Call proxy; reads the formal name of an entity.
 */
namespace Ledger;

internal static partial class ModelEntityFormal
{
    internal static string Invoke(IModelEntity entity) => entity.Formal;
}
