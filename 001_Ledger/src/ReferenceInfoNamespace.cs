/*
 * Call proxy; reads the namespace of a reference.
 */
#nullable enable
namespace Ledger;

internal static partial class ReferenceInfoNamespace
{
    internal static string? Get(IReferenceInfo reference) => reference.Namespace;
}
