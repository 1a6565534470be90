/*
 * Call proxy; the field part of a where condition (GraphLoader).
 */
using BelteRia.Bind.Interfaces;
namespace Ledger;

internal static partial class WhereField
{
    internal static string Invoke(IWhere where) => where.Field;
}
