/*
 * Call proxy; sets Tag of a ModelTag from its constructor.
 */
namespace Ledger;

internal static partial class ModelTagTagSetter
{
    internal static void Invoke(ModelTag target, string value) => target.Tag = value;
}
