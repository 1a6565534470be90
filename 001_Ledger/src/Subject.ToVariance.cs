/*
 * The field variance RevisionWriter asks a subject for: the qualified or the plain one of its
 * field list, built first when it is not yet (FieldFqn alone indexes the list unguarded).
 */
namespace Ledger;

public sealed partial class Subject
{
    public IVariance ToVariance(ToggleState qualified)
    {
        if (!isActive) InitializeVariances();
        return FieldFqn(qualified);
    }
}
