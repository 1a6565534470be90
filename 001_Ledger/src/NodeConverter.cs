/*
 * Call proxy; an object as a program binding, or null (GraphSource.CompareTo).
 */
#nullable enable
namespace Ledger;

internal static partial class NodeConverter
{
    internal static IProgramBinding? Cast(object value) => value as IProgramBinding;
}
