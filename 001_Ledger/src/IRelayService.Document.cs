/*
 * The document index of one name (given as an id) in a program at a transaction; SchemaCache
 * holds it, GraphLoader resolves its index through it.
 */
using BelteRia.Identity;

#nullable enable
namespace Ledger;

public partial interface IRelayService
{
    IDocumentIndex? Resolve(ShortId programId, ShortId nameId, ShortId transactionId);
}
