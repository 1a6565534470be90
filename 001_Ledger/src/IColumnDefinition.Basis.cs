/*
 * The column's basis (identity, nullable, primary and foreign flags), which ColumnMetadata
 * holds; ColumnStates reads it.
 */
#nullable enable
namespace Ledger;

public partial interface IColumnDefinition
{
    IColumnMetadata? Basis { get; }
}
