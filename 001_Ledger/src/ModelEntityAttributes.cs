/*
 * Call proxy; reads the columns of an entity.
 */
namespace Ledger;

internal static partial class ModelEntityAttributes
{
    internal static System.Collections.ObjectModel.Collection<IColumnDefinition> Call(IModelEntity entity) => entity.Attributes;

    internal static System.Collections.ObjectModel.Collection<IColumnDefinition> Invoke(IModelEntity entity) => Call(entity);

    internal static System.Collections.ObjectModel.Collection<IColumnDefinition> Get(IModelEntity entity) => Call(entity);
}
