/*
 * Call proxy; reads the aggregate lock of a reference.
 */
#nullable enable
namespace Ledger;

internal static partial class ReferenceInfoAggLock
{
    internal static global::BelteRia.Reference.AggLock Get(IReferenceInfo reference) => reference.AggLock;
}
