/*
 * A reference to a program: its id, and either the kind of its local folder or the account
 * record it is reached through.
 */
using BelteRia.Identity;

namespace Ledger;

public partial interface IProgramRef
{
    ShortId Id { get; }

    FlagKind Kind { get; }

    IAccountRecord? Account { get; }
}
