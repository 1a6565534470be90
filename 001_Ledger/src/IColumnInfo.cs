/*
 * The underlying data of a column (its base data), as ColumnDefinition holds it.
 */
namespace Ledger;

public partial interface IColumnInfo
{
    string SystemType { get; }

    int MaximumLength { get; }

    int Type { get; }

    int NumericPrecision { get; }

    int NumericScale { get; }
}
