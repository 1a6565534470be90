/*
 * The header of an extension entry: its type code and the length of its data.
 */
namespace Ledger;

public partial struct PayloadHeader
{
    public PayloadHeader(sbyte typeCode, uint length)
    {
        TypeCode = typeCode;
        Length = length;
    }

    public sbyte TypeCode { get; }

    public uint Length { get; }
}
