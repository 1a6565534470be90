/*
 * Call proxy; the node an inward link leads to (GraphLoader).
 */
namespace Ledger;

internal static partial class InwardLinkOver
{
    internal static IExtractorNode Invoke(InwardLink link) => link.Over;
}
