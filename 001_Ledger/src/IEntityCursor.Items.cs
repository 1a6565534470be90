/*
 * The elements of a cursor (a program) that SearchIndex walks and resets, and the collation
 * its text fields sort by.
 */
namespace Ledger;

public partial interface IEntityCursor
{
    System.Collections.Generic.IEnumerable<IElement> GetItems();

    void Reset();

    /// <summary>
    /// The planner whose culture and case rule (its read-only flag) order the program's text keys.
    /// </summary>
    IQueryPlanner GetCollation();
}
