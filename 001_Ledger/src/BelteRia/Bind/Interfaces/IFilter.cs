/*
 * A filter of the bind API (EqualityFilter): the comparison and the values to compare
 * against, which WhereClause puts into a WhereCondition.
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IFilter
{
    BelteRia.Reference.Equate Equate { get; }

    string[] Criteria { get; }
}
