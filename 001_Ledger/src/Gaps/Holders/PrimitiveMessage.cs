/*
 * Gap: call proxy; texts that stand for a missing value.
 */
namespace Ledger;

internal static partial class PrimitiveMessage
{
    internal static readonly string Null = null;
}
