/*
 * Call proxy; sets Friendly of a Numerator from its constructor.
 */
namespace Ledger;

internal static partial class NumeratorFriendlySetter
{
    internal static void Invoke(Numerator target, string value) => target.Friendly = value;
}
