/*
 * The content an import summary deposits for one transaction: CodeFind encodes it with the
 * codec, under the transaction id and the import's identifier.
 */
using BelteRia.Identity;

namespace Ledger;

public partial interface IImportSource
{
    byte[] CodeFind(IBinaryCodec codec, ShortId transactionId, ShortId identifier);
}
