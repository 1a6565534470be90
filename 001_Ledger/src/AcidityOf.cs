/*
 * Call proxy; reads the acidity of a revision record or a continuum.
 */
namespace Ledger;

internal static partial class AcidityOf
{
    internal static BelteRia.Reference.Acidity Invoke(ITransactionRecord revision) => revision.Acidity;
    internal static BelteRia.Reference.Acidity Call(ITransactionRecord revision) => revision.Acidity;
    internal static BelteRia.Reference.Acidity Apply(ITransactionRecord revision) => revision.Acidity;
    internal static BelteRia.Reference.Acidity Invoke(BelteRia.Acid.Interfaces.IContinuum continuum) => continuum.Acidity;
    internal static BelteRia.Reference.Acidity Call(BelteRia.Acid.Interfaces.IContinuum continuum) => continuum.Acidity;
    internal static BelteRia.Reference.Acidity Apply(BelteRia.Acid.Interfaces.IContinuum continuum) => continuum.Acidity;
}
