/*
 * What a writer's stage gives it: the planner it writes into (its default) and the other
 * planners it may look structures up in.
 */
namespace Ledger;

public partial interface IDeployable
{
    IQueryPlanner Planner();

    System.Collections.Generic.IEnumerable<IQueryPlanner> Planners();
}
