/*
 * The members of an execution settings entry that ApiRouter.Configure reads
 * (ConfigurationEntry holds them): its id, memory partition, track, culture, sensitivity flags and
 * whether its import is waited for.
 */
namespace Ledger;

public partial interface IExecutionSettings
{
    IPartitionInfo2 Memory { get; set; }

    BelteRia.Reference.Track Track { get; set; }

    bool CsMeta { get; set; }

    bool CsContent { get; set; }

    string Culture { get; set; }

    bool Wait { get; set; }

    string LinearId8 { get; }
}
