/*
 * Call proxy; views a value as an element, or gives null.
 */
namespace Ledger;

internal static partial class ElementCast
{
    internal static IElement? TryCast(object value) => value as IElement;
}
