/*
 * Describes one remote program by id, namespace, name and description. It carries its operations
 * as IOperationInfo items such as OperationSpec, which in turn hold MethodReference entries.
 */
using System.Collections.Generic;

namespace Ledger;

public sealed class ProgramDefinition : IProgramInfo2
{
    /// <summary>
    /// Leaving out the optional arguments gives ReadHash 0 and LinearId8 "IDENTITY". Both then stay
    /// fixed, since they have only getters.
    /// </summary>
    public ProgramDefinition(
        string programId,
        string ns,
        string name,
        string description,
        IEnumerable<IOperationInfo> methods,
        int readHash = default,
        string linearId8 = "IDENTITY"
        )
    {
        ProgramId = programId;
        Ns = ns;
        Name = name;
        Description = description;
        Methods = methods;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public string ProgramId { get; set; }

    public string Ns { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public IEnumerable<IOperationInfo> Methods { get; set; }

    public static int ReadHashConstant => EmbeddedData.ReadInt32(9656);

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
