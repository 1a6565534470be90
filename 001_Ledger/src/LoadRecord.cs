/*
 * The program reference BootstrapConfig.Load returns: a page id with the kind of its folder,
 * or an account id with the account record itself.
 */
using BelteRia.Identity;

namespace Ledger;

public sealed partial class LoadRecord : IProgramRef
{
    public LoadRecord(ShortId id, FlagKind kind)
    {
        Id = id;
        Kind = kind;
    }

    public LoadRecord(ShortId id, IAccountRecord account)
    {
        Id = id;
        Account = account;
    }

    public ShortId Id { get; }

    public FlagKind Kind { get; }

    public IAccountRecord? Account { get; }
}
