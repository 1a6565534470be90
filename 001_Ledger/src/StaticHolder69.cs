/*
 * Call proxy; reads the value of an association tag.
 */
namespace Ledger;

internal static partial class StaticHolder69
{
    internal static string Invoke(ITagValue tag) => tag.Value;
}
