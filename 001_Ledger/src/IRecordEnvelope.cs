/*
 * A record envelope that a registry discovers.
 */
namespace Ledger;

public partial interface IRecordEnvelope
{
    string ProgramId { get; set; }

    string Alias { get; set; }

    byte Protocol { get; set; }

    string Origin { get; set; }

    string Formal { get; set; }

    string Ns { get; set; }

    System.Collections.Generic.IEnumerable<IModelEntity> Entities { get; set; }

    System.Collections.Generic.IEnumerable<IKeyValue> ProgramTags { get; set; }

    System.Collections.Generic.IEnumerable<ITagValue2> ModelTags { get; set; }

    void Flush();
}
