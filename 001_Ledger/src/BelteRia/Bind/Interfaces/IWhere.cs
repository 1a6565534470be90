/*
 * One filter term, as WhereCondition holds it: how it joins the term before it, the class and
 * field it targets, the comparison, and the values to compare against.
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IWhere
{
    BelteRia.Reference.Union Union { get; }

    string ClassId { get; }

    string Field { get; }

    BelteRia.Reference.Equate Equate { get; }

    string[] Criteria { get; }
}
