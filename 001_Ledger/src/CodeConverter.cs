/*
 * Call proxy; the wire form (Code) of a code package.
 */
namespace Ledger;

internal static partial class CodeConverter
{
    internal static Code Convert(ICode code) => code as Code ?? new Code(code.Archive, code.Name, code.Detail);
}
