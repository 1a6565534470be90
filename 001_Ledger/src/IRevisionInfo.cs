/*
 * A program id paired with one of its transaction records.
 */
namespace Ledger;

public partial interface IRevisionInfo
{
    global::BelteRia.Identity.ShortId ProgramId { get; }

    ITransactionRecord Revision { get; }
}
