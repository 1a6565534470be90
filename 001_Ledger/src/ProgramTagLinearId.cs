/*
 * Call proxy; reads the linear id of a program tag.
 */
namespace Ledger;

internal static partial class ProgramTagLinearId
{
    internal static string Invoke(IKeyValue pair) => pair.LinearId8;
}
