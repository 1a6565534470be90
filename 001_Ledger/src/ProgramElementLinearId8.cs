/*
 * Call proxy; reads the linear id (the id text) of a program element.
 */
namespace Ledger;

internal static partial class ProgramElementLinearId8
{
    internal static string Call(IProgramElement element) => element.LinearId8;
}
