/*
 * Call proxy; no root node yet: CollectMatches starts its walk without one (GraphLoader).
 */
#nullable enable
namespace Ledger;

internal static partial class RestrictionDefaults
{
    internal static readonly IExtractorNode? Default = null;
}
