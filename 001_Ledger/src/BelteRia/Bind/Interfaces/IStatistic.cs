/*
 * A contract of the bind API (IStatistic).
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IStatistic
{
}
