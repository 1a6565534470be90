/*
 * Call proxy; sets Formal of a Numerator from its constructor.
 */
namespace Ledger;

internal static partial class NumeratorFormalSetter
{
    internal static void Invoke(Numerator target, string value) => target.Formal = value;
}
