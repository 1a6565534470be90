/*
 * Call proxy; a contract descriptor's name, for the details of a deserializer incident.
 */
namespace Ledger;

internal static partial class ProgramDescriptorName
{
    internal static string Get(IProgramDescriptor descriptor) => descriptor.Name;
}
