/*
 * Call proxy; orders a program element against an element.
 */
namespace Ledger;

internal static partial class ProgramElementCompareTo
{
    internal static int Invoke(ProgramElement element, IElement other) => element.CompareTo(other);
}
