/*
 * Describes one operation of a remote program by name and description, with method references for
 * its signatures and its responses. ReadHash and LinearId8 are read-only after construction; the
 * other members stay settable.
 */
using System.Collections.Generic;

namespace Ledger;

public sealed class OperationSpec : IOperationInfo
{
    public OperationSpec(
        string name,
        string description,
        IEnumerable<IMethodInfo> signatures,
        IEnumerable<IMethodInfo> responses,
        int readHash = default,
        string linearId8 = "IDENTITY"
        )
    {
        Name = name;
        Description = description;
        Signatures = signatures;
        Responses = responses;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public string Name { get; set; }

    public string Description { get; set; }

    public IEnumerable<IMethodInfo> Signatures { get; set; }

    public IEnumerable<IMethodInfo> Responses { get; set; }

    /// <summary>
    /// Static value read from EmbeddedData on each access, with no link to an instance's ReadHash.
    /// </summary>
    public static int ReadHashConstant => EmbeddedData.ReadInt32(9652);

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
