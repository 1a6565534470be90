/*
 * Call proxy; reads the native type name of a column's base data.
 */
namespace Ledger;

internal static partial class StaticHolder40
{
    internal static string Invoke(IColumnInfo info) => info.SystemType;
}
