/*
 * Holds the parts of a projection query: projections, a where filter, groupings and a having
 * filter, each replaceable through setters, plus an optional transaction id that may be null. The
 * read hash and linear id are fixed at construction and default to 0 and "IDENTITY". Kind is read
 * from embedded data on every access rather than stored.
 */
using BelteRia.Bind.Interfaces;
using BelteRia.Identity;
using System.Collections.Generic;
namespace Ledger;

public sealed class ProjectQuery(IEnumerable<IProjection> a, IWhere b, IEnumerable<IGroupBy> e, IWhere k, string? l, int m = 0, string n = "IDENTITY"): IProjectApi {
    private IEnumerable<IProjection> projections  = a;
    private IWhere whereClause = b;
    private IEnumerable<IGroupBy> groupings = e;
    private IWhere havingClause = k;
    private readonly int readHash = m;
    private readonly string linearId = n;

    public IEnumerable<IProjection> Projections {
        get => projections;
        set => projections = value;
    }

    public IWhere Where {
        get => whereClause;
        set => whereClause = value;
    }

    public IEnumerable<IGroupBy> Groupings {
        get => groupings;
        set => groupings = value;
    }

    public IWhere Having {
        get => havingClause;
        set => havingClause = value;
    }

    public string? TransactId { get; set; } = l;

    public static int Kind => EmbeddedData.ReadInt32(33520);

    public int ReadHash => readHash;

    public string LinearId8 => linearId;
}
