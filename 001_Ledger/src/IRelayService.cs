/*
 * The schema cache a program entry is resolved through (SchemaCache holds it).
 */
using BelteRia.Identity;

namespace Ledger;

public partial interface IRelayService
{
    IProgramEntry Resolve(ShortId programId, ShortId transactionId);
}
