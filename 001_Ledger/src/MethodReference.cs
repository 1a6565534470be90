/*
 * Names one method of a program by program id, method id and revision, with a display name and
 * description; OperationSpec lists these as its signatures and responses.
 */
namespace Ledger;

public sealed class MethodReference : IMethodInfo
{
    public MethodReference(
        string programId,
        string methodId,
        string revisionId,
        string name,
        string description,
        int readHash = default,
        string linearId8 = "IDENTITY"
        )
    {
        ProgramId = programId;
        MethodId = methodId;
        RevisionId = revisionId;
        Name = name;
        Description = description;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public string ProgramId { get; set; }

    public string MethodId { get; set; }

    public string RevisionId { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    /// <summary>
    /// Static and read from EmbeddedData on each access, so it does not follow the ReadHash passed
    /// to any instance.
    /// </summary>
    public static int ReadHashConstant => EmbeddedData.ReadInt32(9660);

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
