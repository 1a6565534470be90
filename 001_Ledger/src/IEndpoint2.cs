/*
 * The address, port and optional certificate of a service connection, as an account lists it.
 */
namespace Ledger;

public partial interface IEndpoint2
{
    string Uri { get; set; }

    ushort Port { get; set; }

    string? Certificate { get; }
}
