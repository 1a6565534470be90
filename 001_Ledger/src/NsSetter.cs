/*
 * Call proxy; sets the namespace of a program record.
 */
namespace Ledger;

internal static partial class NsSetter
{
    internal static void Invoke(ProgramRecord record, string ns) => record.Ns = ns;
}
