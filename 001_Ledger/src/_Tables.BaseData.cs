/*
 * Describes a column's underlying data: a name, an integer type code, maximum length, numeric
 * precision and scale, and a system type name. All are copied unchanged from the constructor
 * arguments with no range or null checks. Only ReadHash and LinearId8 are read-only after
 * construction; every other property can be reassigned by any holder of the object. TypeId is a
 * static read from EmbeddedData at 10084 on every access.
 */
namespace Ledger;

// ------------------------------------------------------------ //

// ------------------------------------------------------------ //

public sealed class ColumnDefinition : IColumnInfo
{
    // ------------------------------------------------------------ //
    public ColumnDefinition(String name, Int32 type, Int32 maximumLength, Int32 numericPrecision
    , Int32 numericScale, String systemType, Int32 readHash = 0, String linearId8 = "IDENTITY")
    {
        this.Name = name;
        this.Type = type;
        this.MaximumLength = maximumLength;
        this.NumericPrecision = numericPrecision;
        this.NumericScale = numericScale;
        this.SystemType = systemType;
        this.ReadHash = readHash;
        this.LinearId8 = linearId8;
    }

    public String Name { get; set; }

    public Int32 Type { get; set; }

    public Int32 MaximumLength { get; set; }

    public Int32 NumericPrecision { get; set; }

    public Int32 NumericScale { get; set; }

    public String SystemType { get; set; }

    public static Int32 TypeId => EmbeddedData.ReadInt32(10080);

    public Int32 ReadHash { get; }

    public String LinearId8 { get; }
}
