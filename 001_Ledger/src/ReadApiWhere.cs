/*
 * Call proxy; the where conditions of a read request (GraphSource hands them to GraphLoader).
 */
using BelteRia.Bind.Interfaces;
namespace Ledger;

internal static partial class ReadApiWhere
{
    internal static System.Collections.Generic.IEnumerable<IWhere> Invoke(IReadApi api) => api.Where;
}
