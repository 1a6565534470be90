/*
 * Gap: the underlying data of a column (its base data).
 */
namespace Ledger;

public partial interface IColumnInfo
{
    string SystemType { get; }

    int MaximumLength { get; }

    int NumericPrecision { get; }

    int NumericScale { get; }
}
