/*
 * Call proxy; sets the origin of a program record.
 */
namespace Ledger;

internal static partial class OriginSetter
{
    internal static void Invoke(ProgramRecord record, string origin) => record.Origin = origin;
}
