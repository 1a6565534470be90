/*
 * Call proxy; the stored content key of a keyed content.
 */
namespace Ledger;

internal static partial class ProgramStateAccessor
{
    internal static ZipKey Invoke(IProgramKeyed keyed) => keyed.ZipKey;
}
