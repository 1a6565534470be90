#nullable enable
/*
 * Call proxy; the contract field of a Feature built without one: none (null).
 */
namespace Ledger;

internal static partial class NoField
{
    internal static readonly IContractNode? Value = null;
}
