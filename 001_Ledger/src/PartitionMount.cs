/*
 * The memory settings of an execution entry: how its partitions are mounted, with two
 * optional texts that ApplianceIsolator.CreateAutoBootStrap leaves null.
 */
namespace Ledger;

public sealed partial class PartitionMount : IPartitionInfo2
{
    public PartitionMount(ArityKind mounting, string? location, string? root, int readHash = 0, string linearId8 = "IDENTITY")
    {
        Mounting = mounting;
        Location = location;
        Root = root;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public ArityKind Mounting { get; set; }

    public string? Location { get; set; }

    public string? Root { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
