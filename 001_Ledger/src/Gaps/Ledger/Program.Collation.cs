/*
 * Gap: a program's collation comes from its planner.
 */
namespace Ledger;

public sealed partial class Program
{
    public Collation GetCollation() => new(planner.Culture(), planner.IsReadOnly());
}
