/*
 * Call proxy; reads the program id of a program descriptor.
 */
namespace Ledger;

internal static partial class ProgramDescriptorProgramId
{
    internal static string Get(IProgramDescriptor descriptor) => descriptor.ProgramId;
    internal static string Invoke(IProgramDescriptor descriptor) => descriptor.ProgramId;
}
