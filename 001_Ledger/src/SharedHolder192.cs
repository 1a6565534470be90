/*
 * Call proxy; the class id of a contract descriptor.
 */
namespace Ledger;

internal static partial class SharedHolder192
{
    internal static string Get(IProgramDescriptor descriptor) => descriptor.ClassId;

    internal static string Invoke(IProgramDescriptor descriptor) => Get(descriptor);
}
