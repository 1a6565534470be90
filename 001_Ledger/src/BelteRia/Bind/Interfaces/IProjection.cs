/*
 * A contract of the bind API (IProjection).
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IProjection
{
}
