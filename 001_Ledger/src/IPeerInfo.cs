/*
 * A pair of columns that an association links: the host and donor column ids and, once resolved, the columns.
 */
namespace Ledger;

public partial interface IPeerInfo
{
    string Host { get; }

    string Donor { get; }

    IColumnDefinition HostAttribute { get; set; }

    IColumnDefinition DonorAttribute { get; set; }

    string LinearId8 { get; }
}
