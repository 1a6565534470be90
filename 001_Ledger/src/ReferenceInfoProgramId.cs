/*
 * Call proxy; reads the program id of a reference.
 */
#nullable enable
namespace Ledger;

internal static partial class ReferenceInfoProgramId
{
    internal static global::BelteRia.Identity.ShortId Get(IReferenceInfo reference) => reference.ProgramId;
}
