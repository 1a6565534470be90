/*
 * Gap: a column definition of a model entity.
 */
namespace Ledger;

public partial interface IColumnDefinition
{
    string Origin { get; }
}
