/*
 * Call proxy; reads the namespace of a reference.
 */
#nullable enable
namespace Ledger;

internal static partial class SharedHolder35
{
    internal static string? Get(IReferenceInfo reference) => reference.Namespace;
}
