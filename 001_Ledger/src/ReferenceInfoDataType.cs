/*
 * Call proxy; reads the data type of a reference.
 */
#nullable enable
namespace Ledger;

internal static partial class ReferenceInfoDataType
{
    internal static string Get(IReferenceInfo reference) => reference.DataType;
}
