/*
 * What write statistics hold (StatisticsGroup holds them): the continuum of the write and one
 * statistic per record kind, with a read hash and a linear id.
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IStatistics
{
    BelteRia.Acid.Interfaces.IContinuum Continuum { get; }

    System.Collections.Generic.IEnumerable<IStatistic> Stats { get; }

    int ReadHash { get; }

    string LinearId8 { get; }
}
