/*
 * Call proxy; whether a field descriptor is required (GraphLoader).
 */
namespace Ledger;

internal static partial class AcquireToken
{
    internal static bool Invoke(IFieldDescriptor field) => field.Required;
}
