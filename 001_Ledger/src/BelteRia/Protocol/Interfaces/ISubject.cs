/*
 * A subject of the protocol.
 */
namespace BelteRia.Protocol.Interfaces;

public partial interface ISubject
{
    string SubjectId();

    int Ordinal { get; }

    global::Ledger.IVariance Field();

    global::Ledger.IVariance ElementFqn(global::Ledger.ToggleState qualified);

    global::Ledger.IVariance FieldFqn(global::Ledger.ToggleState qualified);
}
