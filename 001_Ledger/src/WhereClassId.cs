/*
 * Call proxy; the class part of a where condition (GraphLoader).
 */
using BelteRia.Bind.Interfaces;
namespace Ledger;

internal static partial class WhereClassId
{
    internal static string Invoke(IWhere where) => where.ClassId;
}
