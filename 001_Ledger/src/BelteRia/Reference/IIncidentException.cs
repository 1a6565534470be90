/*
 * An incident raised as an exception.
 */
namespace BelteRia.Reference;

public partial interface IIncidentException
{
}
