/*
 * The two passes Discover runs between flushing the envelope and building the model, which
 * no file of the catalog holds. BuildOperations builds the alias table of the envelope (IndexNode),
 * so every later pass finds each namespace's id; BuildDiscoverOperations registers the origin
 * columns of every included entity under the program and the entity's alias, checking the
 * cancellation token per entity.
 */
using System.Threading;

namespace Ledger;

public sealed partial class LocalizedCatalog
{
    private void BuildOperations(IRecordEnvelope envelope, CancellationToken cancellationToken)
    {
        IndexNode(envelope);
    }

    private void BuildDiscoverOperations(IRecordEnvelope envelope, CancellationToken cancellationToken)
    {
        var programId = IdentityFactory.Apply(RecordEnvelopeProgramId.Invoke(envelope));
        foreach (IModelEntity entity in RecordEnvelopeEntities.Invoke(envelope))
        {
            if (ModelEntityInclude.Invoke(entity))
            {
                cancellationToken.ThrowIfCancellationRequested();
                Register(programId, IdentityFactory.Apply(Aliases[ModelEntityNs.Invoke(entity)]), entity, cancellationToken);
            }
        }
    }
}
