/*
 * .NET Framework has no KeyValuePair.Deconstruct; this gives the net48 build the
 * foreach ((key, value) in pairs) form that TypeDescriptor and TemporalCacheModel use.
 */
#if NETFRAMEWORK
namespace Ledger;

internal static class KeyValuePairPolyfill
{
    internal static void Deconstruct<TKey, TValue>(this System.Collections.Generic.KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
    {
        key = pair.Key;
        value = pair.Value;
    }
}
#endif
