/*
 * Call proxy; sets Tag of a ModelTag from its constructor.
 */
namespace Ledger;

internal static partial class StaticHolder15
{
    internal static void Invoke(ModelTag target, string value) => target.Tag = value;
}
