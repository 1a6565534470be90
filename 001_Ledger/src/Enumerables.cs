/*
 * Call proxy; the entries as a list to walk more than once, or null.
 */
namespace Ledger;

internal static partial class Enumerables
{
    internal static System.Collections.Generic.IList<T>? AsList<T>(System.Collections.Generic.IEnumerable<T>? items) => items == null ? null : items as System.Collections.Generic.IList<T> ?? new System.Collections.Generic.List<T>(items);
}
