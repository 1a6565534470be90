/*
 * Call proxy; reads the linear id of an association tag.
 */
namespace Ledger;

internal static partial class Checkpointer
{
    internal static string Invoke(ITagValue tag) => tag.LinearId8;
}
