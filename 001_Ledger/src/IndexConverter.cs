/*
 * Call proxy; turns a position into an index from the start.
 */
namespace Ledger;

internal static partial class IndexConverter
{
    internal static System.Index From(int value) => new System.Index(value);
}
