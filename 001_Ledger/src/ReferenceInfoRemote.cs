/*
 * Call proxy; tells whether a reference is remote.
 */
#nullable enable
namespace Ledger;

internal static partial class ReferenceInfoRemote
{
    internal static bool Get(IReferenceInfo reference) => reference.Remote;

    internal static bool Invoke(IReferenceInfo reference) => reference.Remote;
}
