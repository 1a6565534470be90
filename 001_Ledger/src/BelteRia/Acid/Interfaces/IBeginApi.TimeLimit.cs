/*
 * The time limit a begin request carries (BeginRequest holds it).
 */
namespace BelteRia.Acid.Interfaces;

public partial interface IBeginApi
{
    ITimeLimit TimeLimit { get; set; }
}
