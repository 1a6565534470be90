/*
 * Call proxy; sets the tag of a program tag.
 */
namespace Ledger;

internal static partial class ProgramTagTagSetter
{
    internal static void Invoke(ProgramTag programTag, string tag) => programTag.Tag = tag;
}
