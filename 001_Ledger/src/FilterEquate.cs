/*
 * Call proxy; the comparison of a filter.
 */
namespace Ledger;

internal static partial class FilterEquate
{
    internal static BelteRia.Reference.Equate Invoke(BelteRia.Bind.Interfaces.IFilter filter) => filter.Equate;
}
