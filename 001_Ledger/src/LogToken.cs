/*
 * Call proxy; reads the linear id of an element tag.
 */
namespace Ledger;

internal static partial class LogToken
{
    internal static string Invoke(ITagPair tag) => tag.LinearId8;
}
