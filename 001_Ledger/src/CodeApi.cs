/*
 * The code request CodeBundle sends to a serial provider and the API router receives.
 */
using BelteRia.Identity;

namespace Ledger;

public sealed partial class CodeApi : ICodeApi
{
    public CodeApi(string programId, ShortId transactionId, string language, bool forwarded, int readHash = 0, string linearId8 = "IDENTITY")
    {
        ProgramId = programId;
        TransactionId = transactionId;
        Language = language;
        Forwarded = forwarded;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public string ProgramId { get; set; }

    public ShortId TransactionId { get; set; }

    public string Language { get; set; }

    public bool Forwarded { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
