/*
 * .NET Framework has no Queue.TryPeek, Queue.TryDequeue or IDictionary.TryAdd; this gives the
 * net48 build the same calls that .NET offers (JobScheduler, SyncPackage, RealmClient,
 * TemporalCacheModel).
 */
#if NETFRAMEWORK
using System.Collections.Generic;

namespace Ledger;

internal static class CollectionPolyfill
{
    internal static bool TryPeek<T>(this Queue<T> queue, out T result)
    {
        if (queue.Count == 0)
        {
            result = default!;
            return false;
        }
        result = queue.Peek();
        return true;
    }

    internal static bool TryDequeue<T>(this Queue<T> queue, out T result)
    {
        if (queue.Count == 0)
        {
            result = default!;
            return false;
        }
        result = queue.Dequeue();
        return true;
    }

    internal static bool TryAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
    {
        if (dictionary.ContainsKey(key))
        {
            return false;
        }
        dictionary.Add(key, value);
        return true;
    }
}
#endif
