/*
 * The service that incidents are reported to.
 */
namespace Ledger;

public partial interface IIncidentService
{
}
