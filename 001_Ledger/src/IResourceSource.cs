/*
 * A resource source that a writer or a relation reads from.
 */
namespace Ledger;

public partial interface IResourceSource
{
    System.Collections.Generic.IEnumerable<IRowChange> Instances { get; }
}
