/*
 * Call proxy; the where token of a link built from filters: none.
 */
namespace Ledger;

internal static partial class NoWhereToken
{
    internal static readonly BelteRia.Bind.Interfaces.IWhere Empty = null;
}
