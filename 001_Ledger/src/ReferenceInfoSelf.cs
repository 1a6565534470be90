/*
 * Call proxy; tells whether a reference points at its own node.
 */
#nullable enable
namespace Ledger;

internal static partial class ReferenceInfoSelf
{
    internal static bool Get(IReferenceInfo reference) => reference.Self;
}
