/*
 * The primitive types an attribute may hold; Object marks a reference to another entity.
 */
namespace BelteRia.Reference;

public enum Primitive
{
    Unhandled,
    Object,
    Boolean,
    Char,
    SByte,
    Byte,
    Int16,
    UInt16,
    Int32,
    UInt32,
    Int64,
    UInt64,
    Single,
    Double,
    Decimal,
    DateTime,
    TimeOnly,
    String,
    Guid,
    Bytes,
    Id8,
    DateTimeOffset,
    TimeSpan,
    Geography,
    Geometry,
    Biometric,
    Genetic,
    Empty,
    DbNull
}
