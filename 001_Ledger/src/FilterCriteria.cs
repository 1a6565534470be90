/*
 * Call proxy; the values a filter compares against.
 */
namespace Ledger;

internal static partial class FilterCriteria
{
    internal static string[] Invoke(BelteRia.Bind.Interfaces.IFilter filter) => filter.Criteria;
}
