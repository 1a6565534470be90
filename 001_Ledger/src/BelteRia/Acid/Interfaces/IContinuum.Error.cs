/*
 * The code of the incident that put a continuum in error (ApiRouter.Write sets it), or null.
 */
namespace BelteRia.Acid.Interfaces;

public partial interface IContinuum
{
    string? ErrorCode { get; set; }
}
