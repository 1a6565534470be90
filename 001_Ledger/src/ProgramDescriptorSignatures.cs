/*
 * Call proxy; the fields of a contract descriptor, in descriptor order (the serializers walk them).
 */
namespace Ledger;

internal static partial class ProgramDescriptorSignatures
{
    internal static System.Collections.ObjectModel.Collection<IFieldDescriptor4> Get(IProgramDescriptor descriptor) => descriptor.Signatures;
}
