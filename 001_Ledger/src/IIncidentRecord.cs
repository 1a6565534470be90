/*
 * A record that carries an incident id, as PcrRecord does.
 */
namespace Ledger;

public partial interface IIncidentRecord
{
    string IncidentId { get; set; }

    int ReadHash { get; }

    string LinearId8 { get; }
}
