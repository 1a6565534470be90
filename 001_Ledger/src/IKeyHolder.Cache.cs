namespace Ledger;

public partial interface IKeyHolder
{
    string PrimaryKey { get; }

    int Hash { get; }
}
