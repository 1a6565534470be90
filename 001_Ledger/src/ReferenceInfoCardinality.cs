/*
 * Call proxy; reads the cardinality of a reference.
 */
#nullable enable
namespace Ledger;

internal static partial class ReferenceInfoCardinality
{
    internal static global::BelteRia.Reference.Cardinality Get(IReferenceInfo reference) => reference.Cardinality;
}
