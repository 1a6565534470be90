/*
 * Call proxy; reads the transition key of a content key.
 */
namespace Ledger;

internal static partial class ZipKeyTransitionKey
{
    internal static long Invoke(ZipKey key) => key.TransitionKey;

    internal static long Apply(ZipKey key) => key.TransitionKey;
}
