/*
 * Call proxy; reads the value of a program tag.
 */
namespace Ledger;

internal static partial class KeyValueValue
{
    internal static string Invoke(IKeyValue pair) => pair.Value;
}
