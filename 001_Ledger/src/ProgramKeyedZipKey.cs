/*
 * Call proxy; reads the content key of a keyed content.
 */
namespace Ledger;

internal static partial class ProgramKeyedZipKey
{
    internal static ZipKey Apply(IProgramKeyed keyed) => keyed.ZipKey;
}
