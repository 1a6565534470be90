/*
 * The revision id a continuum request names (RevisionApi holds it).
 */
namespace BelteRia.Acid.Interfaces;

public partial interface IContinuumApi
{
    string RevisionId { get; set; }
}
