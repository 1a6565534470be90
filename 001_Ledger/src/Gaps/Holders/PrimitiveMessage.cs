/*
 * Gap: call proxy; texts that stand for a missing value.
 */
namespace Ledger;

internal static partial class PrimitiveMessage
{
    internal static readonly string Null = null;

    internal static readonly string? ce7f8f9bdebc18b9868960b4986ce20b5 = null;
}
