/*
 * Call proxy; the field of a contract descriptor with the given name, or null.
 */
namespace Ledger;

internal static partial class ProgramDescriptorFind
{
    internal static IFieldDescriptor4? Invoke(IProgramDescriptor descriptor, string name) => descriptor.Find(name);
}
