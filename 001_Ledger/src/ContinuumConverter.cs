/*
 * Call proxy; copies a continuum into a new ContinuumRevision.
 */
namespace Ledger;

internal static partial class ContinuumConverter
{
    internal static ContinuumRevision Convert(BelteRia.Acid.Interfaces.IContinuum continuum) => new ContinuumRevision(continuum.RevisionId, continuum.Acidity, continuum.ReadHash, continuum.LinearId8);
}
