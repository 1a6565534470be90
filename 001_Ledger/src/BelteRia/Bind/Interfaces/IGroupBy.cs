/*
 * A contract of the bind API (IGroupBy).
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IGroupBy
{
}
