/*
 * The extension entry an IBinaryReader decodes: its type code and its data.
 */
namespace Ledger;

public partial class BinaryValue
{
    public BinaryValue(sbyte typeCode, byte[] data)
    {
        TypeCode = typeCode;
        Data = data;
    }

    public sbyte TypeCode { get; }

    public byte[] Data { get; }
}
