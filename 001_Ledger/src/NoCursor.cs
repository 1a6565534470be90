#nullable enable
/*
 * Call proxy; the cursor of a Feature built without one: none (null).
 */
namespace Ledger;

internal static partial class NoCursor
{
    internal static readonly ICursor? Value = null;
}
