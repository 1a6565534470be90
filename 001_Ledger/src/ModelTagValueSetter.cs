/*
 * Call proxy; sets Value of a ModelTag from its constructor.
 */
namespace Ledger;

internal static partial class ModelTagValueSetter
{
    internal static void Invoke(ModelTag target, string value) => target.Value = value;
}
