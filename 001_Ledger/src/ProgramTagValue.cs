/*
 * Call proxy; reads the value of a program tag.
 */
namespace Ledger;

internal static partial class ProgramTagValue
{
    internal static string Invoke(IKeyValue pair) => pair.Value;
}
