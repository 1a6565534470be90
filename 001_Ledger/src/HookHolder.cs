/*
 * Call proxy; reads the value of a model tag.
 */
namespace Ledger;

internal static partial class HookHolder
{
    internal static string Invoke(ITagValue2 tag) => tag.Value;
}
