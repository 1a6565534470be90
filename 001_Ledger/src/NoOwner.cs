#nullable enable
/*
 * Call proxy; the owner a Feature has before one is given: none (null).
 */
namespace Ledger;

internal static partial class NoOwner
{
    internal static readonly IFieldDescriptor3? Value = null;
}
