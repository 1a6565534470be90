/*
 * An element of a program.
 */
namespace Ledger;

public partial interface IElement
{
    global::BelteRia.Identity.ShortId Identifier();

    IEntityCursor GetProgram();

    System.Collections.Generic.IEnumerable<IQuotaRecord> FindElements(BindPath path);

    int? FindFieldIndex(IContractNode field);
}
