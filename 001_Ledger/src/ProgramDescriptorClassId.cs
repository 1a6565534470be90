/*
 * Call proxy; the class id of a contract descriptor.
 */
namespace Ledger;

internal static partial class ProgramDescriptorClassId
{
    internal static string Get(IProgramDescriptor descriptor) => descriptor.ClassId;

    internal static string Invoke(IProgramDescriptor descriptor) => Get(descriptor);
}
