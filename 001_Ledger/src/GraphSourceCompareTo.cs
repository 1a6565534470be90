/*
 * Call proxy; orders a program binding against another by their typed comparison (GraphSource.CompareTo).
 */
namespace Ledger;

internal static partial class GraphSourceCompareTo
{
    internal static int Compare(GraphSource binding, IProgramBinding other) => binding.CompareTo(other);
}
