/*
 * The storage type behind an attribute's primitive.
 */
namespace BelteRia.Reference;

public enum BaseDataType
{
    BigInt,
    Char,
    DateTime,
    Decimal,
    Float,
    Int,
    NVarChar,
    Real,
    SmallInt,
    TinyInt,
    UniqueIdentifier,
    VarBinary,
    Time,
    DateTimeOffset
}
