/*
 * Call proxy; reads the revision id of a program descriptor.
 */
namespace Ledger;

internal static partial class ProgramDescriptorRevisionId
{
    internal static string Get(IProgramDescriptor descriptor) => descriptor.RevisionId;

    internal static string Invoke(IProgramDescriptor descriptor) => descriptor.RevisionId;
}
