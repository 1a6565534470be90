/*
 * Call proxy; tells whether a reference is remote.
 */
#nullable enable
namespace Ledger;

internal static partial class SharedHolder34
{
    internal static bool Get(IReferenceInfo reference) => reference.Remote;

    internal static bool Invoke(IReferenceInfo reference) => reference.Remote;
}
