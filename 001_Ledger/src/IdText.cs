/*
 * ReferenceRecord's side checks read its host and donor ids as text: HasValue when an id is
 * given, Aggregated when the text gathers several ids into one comma-separated list, as a
 * column whose Collective is not Absent gathers several values.
 */
#nullable enable
namespace Ledger;

internal static partial class IdText
{
    internal static bool HasValue(this string? id) => !string.IsNullOrEmpty(id);

    internal static bool Aggregated(this string? id) => id != null && id.IndexOf(',') >= 0;
}
