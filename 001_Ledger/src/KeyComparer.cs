/*
 * Orders value sources by the values they produce, in the values' own order (TypedField's
 * sorter for keys that are not text), with null sources placed first.
 */
namespace Ledger;

internal sealed partial class KeyComparer<T> : System.Collections.Generic.IComparer<IValueSource<T>>
    where T : System.IComparable, System.IComparable<T>
{
    public int Compare(IValueSource<T>? x, IValueSource<T>? y)
    {
        if (ReferenceEquals(x, y)) return 0;
        if (x == null) return -1;
        if (y == null) return 1;
        T left = x.Produce();
        T right = y.Produce();
        if (left == null) return right == null ? 0 : -1;
        return left.CompareTo(right);
    }
}
