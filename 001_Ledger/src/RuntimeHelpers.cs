/*
 * .NET Framework's RuntimeHelpers has no GetSubArray; this gives the net48 build the slice
 * copy that .NET offers (Transaction.Frag calls it). The Ledger namespace finds it first.
 */
#if NETFRAMEWORK
namespace Ledger;

internal static class RuntimeHelpers
{
    internal static T[] GetSubArray<T>(T[] array, System.Range range)
    {
        var (offset, length) = range.GetOffsetAndLength(array.Length);
        var result = new T[length];
        System.Array.Copy(array, offset, result, 0, length);
        return result;
    }
}
#endif
