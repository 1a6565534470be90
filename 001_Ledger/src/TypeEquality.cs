/*
 * Call proxy; whether two types are the same.
 */
namespace Ledger;

internal static partial class TypeEquality
{
    internal static bool AreEqual(System.Type? first, System.Type? second) => first == second;
}
