/*
 * The members of RevisionWriter that its own methods call and RevisionWriter.cs does not
 * hold. GetWorker is the writer's stage. CreateStructure registers a new structure in the stage's
 * planner: the cursor names the program, the parent id and caption make its element, the id, name
 * and kind make the field; element and field are merged under the variances of the symbol's
 * subject, so later content rows find them, and the structure is listed for this run.
 */
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

public sealed partial class RevisionWriter
{
    private IDeployable GetWorker() => Stage;

    private void CreateStructure(ShortId id, ShortId parentId, IOrdinalEntry create, string name, string caption, Primitive kind, int length, int version, string cursor, string route)
    {
        IQueryPlanner planner = GetWorker().Planner();
        IElement element = planner.Bind(planner.FindItem(cursor), parentId.ToString(), caption);
        IContractNode field = planner.Connect(element, id, name, PhaseKind.Phase0, Fusion.Other, kind, Cardinality.ZeroOrOne, OrphanKind.None);
        var subject = new Subject(id, ShortId.CreateRandom(), create.Subject, ShortId.CreateRandom(), planner.IsReadOnly());
        MergeElementVariant(planner, element, subject);
        MergeFieldVariant(planner, field, subject);
        AddStructure(new OrderedKey(create) { Field = field });
        _watchers.Add(id);
    }
}
