/*
 * Call proxy; tells whether a reference is an alias.
 */
#nullable enable
namespace Ledger;

internal static partial class ReferenceInfoAlias
{
    internal static bool Get(IReferenceInfo reference) => reference.Alias;
}
