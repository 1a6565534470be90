/*
 * Call proxy; the scope a search starts from before one is found: none.
 */
namespace Ledger;

internal static partial class ScopeDefaults
{
    internal static readonly ITransactionScope? None = null;
}
