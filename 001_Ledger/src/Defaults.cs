/*
 * Default values the code falls back on.
 */
namespace Ledger;

internal static partial class Defaults
{
    /// <summary>
    /// The certificate ClientFactory gives an endpoint whose account lists none: none, so the
    /// channel is opened over http.
    /// </summary>
    internal const string? DefaultName = null;
}
