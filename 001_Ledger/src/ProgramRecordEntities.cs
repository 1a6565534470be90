/*
 * Call proxy; reads the entities of a program record.
 */
namespace Ledger;

internal static partial class ProgramRecordEntities
{
    internal static System.Collections.Generic.IEnumerable<IModelEntity> Invoke(ProgramRecord record) => record.Entities;
}
