namespace Ledger;

/// <summary>
/// Record type usable by the client: its public static PcrHash satisfies the reflection lookup in
/// reads and writes.
/// </summary>
public sealed class PcrRecord : IIncidentRecord
{
    private string? _identity;
    readonly int timeout = 0;
    readonly string linearId8;

    public PcrRecord(string solutionDirectoryPath, int timeout = 0, string linearId8 = "IDENTITY")
    {
        // Ignite receives this instance before the fields below are assigned, so during that call
        // timeout is 0 and linearId8 is still null.
        PcrRecordIncidentIdSetter.Ignite(this, solutionDirectoryPath);
        this.timeout = timeout;
        this.linearId8 = linearId8;
    }
    /// <summary>
    /// Returns whatever was last assigned, possibly during Ignite; before any assignment it is null
    /// despite the non-nullable type.
    /// </summary>
    public string IncidentId { get => _identity!; set => _identity = value; }
    public static int PcrHash => 174637765;
    /// <summary>
    /// Returns the constructor's timeout value, 0 by default, rather than a hash.
    /// </summary>
    public int ReadHash => timeout;
    public string LinearId8 => linearId8;

}
