/*
 * The code package CodeBundle builds or receives from a serial provider.
 */
namespace Ledger;

public sealed partial class Code : ICode
{
    public Code(byte[] archive, string name, string detail, int readHash = 0, string linearId8 = "IDENTITY")
    {
        Archive = archive;
        Name = name;
        Detail = detail;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public byte[] Archive { get; set; }

    public string Name { get; set; }

    public string Detail { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
