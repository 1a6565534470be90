using BelteRia.Identity;

namespace Ledger;

/// <summary>
/// Cache entry of a reader method.
/// </summary>
/// <param name="cacheId">Node message type identifier.</param>
/// <param name="canonical">Name of inbound method.</param>
/// <param name="method">Cursor of the method.</param>
public sealed class CacheEntry(ShortId cacheId,
    string canonical,
    ICursor method)
{
    /// <summary>
    /// Node message type identifier.
    /// </summary>
    internal ShortId CacheId => cacheId;

    /// <summary>
    /// Cursor of the method.
    /// </summary>
    internal ICursor Method => method;

    /// <summary>
    /// Name of inbound method.
    /// </summary>
    public string Canonical => canonical;
}
