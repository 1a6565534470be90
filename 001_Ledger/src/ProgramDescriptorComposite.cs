/*
 * Call proxy; tells whether a contract is composite.
 */
#nullable enable
namespace Ledger;

internal static partial class ProgramDescriptorComposite
{
    internal static bool Read(IProgramDescriptor contract) => contract.Composite;
}
