/*
 * Call proxy; the type code of an extension header (the compressed-payload and timestamp codes).
 */
namespace Ledger;

internal static partial class PayloadHeaderTypeCode
{
    internal static int Invoke(ref PayloadHeader header) => header.TypeCode;

    internal static int Code(ref PayloadHeader header) => header.TypeCode;
}
