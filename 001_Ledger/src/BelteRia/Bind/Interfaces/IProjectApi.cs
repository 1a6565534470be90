/*
 * A contract of the bind API (IProjectApi).
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IProjectApi
{
}
