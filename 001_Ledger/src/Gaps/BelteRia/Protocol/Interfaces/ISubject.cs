/*
 * Gap: a subject of the protocol.
 */
namespace BelteRia.Protocol.Interfaces;

public partial interface ISubject
{
    string SubjectId();
}
