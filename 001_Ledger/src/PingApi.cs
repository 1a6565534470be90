/*
 * A ping request on the wire: the address and port of the node to ping and the program
 * record id (pcr) whose archive track the answer carries, with a read hash and a linear id fixed
 * at construction.
 */
namespace Ledger;

public sealed partial class PingApi
{
    public PingApi(string uri, ushort port, int pcr, int readHash = 0, string linearId8 = "IDENTITY")
    {
        Uri = uri;
        Port = port;
        Pcr = pcr;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public string Uri { get; set; }

    public ushort Port { get; set; }

    public int Pcr { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
