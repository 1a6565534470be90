/*
 * Call proxy; reads the tag of a program tag.
 */
namespace Ledger;

internal static partial class KeyValueTag
{
    internal static string Invoke(IKeyValue pair) => pair.Tag;
}
