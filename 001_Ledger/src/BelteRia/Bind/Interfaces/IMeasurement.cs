/*
 * A contract of the bind API (IMeasurement).
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IMeasurement
{
}
