/*
 * The cursor of one program in a planner (SearchIndex.FindItem). It keeps no list of its
 * own: its elements are those of the planner's element groups that name it as their program, so
 * Reset has nothing to release. Cursors are ordered by id.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ledger;

public sealed partial class Program : IEntityCursor, System.IComparable, System.IComparable<IEntityCursor>
{
    private readonly IQueryPlanner planner;

    private readonly global::BelteRia.Identity.ShortId id;

    public Program(IQueryPlanner planner, global::BelteRia.Identity.ShortId id)
    {
        this.planner = planner;
        this.id = id;
    }

    public global::BelteRia.Identity.ShortId GetId() => id;

    public IEnumerable<IElement> GetItems() =>
        planner.GetGroups().SelectMany(group => group.GetItems()).Where(element => element.GetProgram().GetId() == id).Distinct();

    public IQueryPlanner GetCollation() => planner;

    public void Reset()
    {
    }

    public int CompareTo(object? value) => CompareTo(value as IEntityCursor);

    public int CompareTo(IEntityCursor? other) => other == null ? 1 : id.CompareTo(other.GetId());
}
