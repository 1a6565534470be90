/*
 * Call proxy; the cursor a search starts from before one is found: none.
 */
namespace Ledger;

internal static partial class EmptyCursor
{
    internal static readonly IEntityCursor? Value = null;
}
