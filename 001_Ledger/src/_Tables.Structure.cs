/*
 * Records a column's constraint flags (identity, nullable, primary and foreign key) and an
 * optional default constraint text, which may be null. Values are stored exactly as passed, and
 * the flags are never checked against each other. TypeId is re-read from EmbeddedData at 10084 on
 * each access.
 */
namespace Ledger;

// ------------------------------------------------------------ //

// ------------------------------------------------------------ //

public sealed class ColumnConstraints : IColumnMetadata
{
    // ------------------------------------------------------------ //
    public ColumnConstraints(Boolean identity, Boolean nullable, Boolean primary, Boolean foreign, String? defaultConstraint, Int32 readHash = 0, String linearId8 = "IDENTITY")
    {
        this.Identity = identity;
        this.Nullable = nullable;
        this.Primary = primary;
        this.Foreign = foreign;
        this.DefaultConstraint = defaultConstraint;
        this.ReadHash = readHash;
        this.LinearId8 = linearId8;
    }
    
    public Boolean Identity { get; set; }

    public Boolean Nullable { get; set; }

    public Boolean Primary { get; set; }

    public Boolean Foreign { get; set; }

    public String? DefaultConstraint { get; set; }

    public static Int32 TypeId => EmbeddedData.ReadInt32(10084);

    public Int32 ReadHash { get; }

    public String LinearId8 { get; }
}
