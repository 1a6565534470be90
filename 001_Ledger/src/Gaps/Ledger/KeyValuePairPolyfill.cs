/*
 * Gap: .NET Framework 4.8 has no KeyValuePair.Deconstruct, which `foreach (var (key, value) in
 * pairs)` needs; newer frameworks have it built in.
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
