/*
 * Call proxy; sets the value of a program tag.
 */
namespace Ledger;

internal static partial class ProgramTagValueSetter
{
    internal static void Invoke(ProgramTag programTag, string value) => programTag.Value = value;
}
