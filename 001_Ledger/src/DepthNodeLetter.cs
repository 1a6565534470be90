/*
 * Call proxy; reads the letter of a depth node.
 */
namespace Ledger;

internal static partial class DepthNodeLetter
{
    internal static char Invoke(DepthNode node) => node.Letter;
}
