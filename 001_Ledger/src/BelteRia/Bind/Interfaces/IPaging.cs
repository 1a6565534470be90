/*
 * A contract of the bind API (IPaging).
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IPaging
{
}
