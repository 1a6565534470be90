/*
 * Call proxy; sets the entities of a program record.
 */
namespace Ledger;

internal static partial class ProgramRecordEntitiesSetter
{
    internal static void Invoke(ProgramRecord record, System.Collections.Generic.IEnumerable<IModelEntity> entities) => record.Entities = entities;
}
