/*
 * A contract of the bind API (IStatisticsApi).
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IStatisticsApi
{
}
