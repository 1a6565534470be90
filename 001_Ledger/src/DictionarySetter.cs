/*
 * Call proxy; sets Dictionary of a Numerator from its constructor.
 */
namespace Ledger;

internal static partial class DictionarySetter
{
    internal static void Invoke(Numerator target, string? value) => target.Dictionary = value;
}
