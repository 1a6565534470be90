/*
 * The members of a continuum that the transaction code reads (ContinuumRevision holds them).
 */
namespace BelteRia.Acid.Interfaces;

public partial interface IContinuum
{
    string RevisionId { get; set; }

    BelteRia.Reference.Acidity Acidity { get; set; }

    int ReadHash { get; }

    string LinearId8 { get; }
}
