/*
 * Holds one projection entry, a Method and the subject strings it applies to, both replaceable
 * after construction. The read hash and linear id are set once, defaulting to 0 and "IDENTITY",
 * and Kind reads embedded data on each access.
 */
using BelteRia.Reference;
using System.Collections.Generic;
using BelteRia.Bind.Interfaces;
namespace Ledger;

public sealed class ProjectionItem(Method a, IEnumerable<string> b, int e = 0, string k = "IDENTITY"): IProjection {
    private Method method = a;
    private IEnumerable<string> subject = b;
    private readonly int readHash = e;
    private readonly string linearId = k;
    public Method Method {
        get => method;
        set => method = value;
    }

    public IEnumerable<string> Subject {
        get => subject;
        set => subject = value;
    }

    public static int Kind => EmbeddedData.ReadInt32(33524);

    public int ReadHash => readHash;

    public string LinearId8 => linearId;
}
