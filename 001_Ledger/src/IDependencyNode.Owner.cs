/*
 * The owner revision of a dependency node and the run over a transaction record
 * (RevisionWriter holds them); the router restores archived revisions through them.
 */
namespace Ledger;

public partial interface IDependencyNode
{
    IResourceSource? Owner { get; set; }

    bool Process(ITransactionRecord revision);
}
