/*
 * Gap: a record envelope that a registry discovers.
 */
namespace Ledger;

public partial interface IRecordEnvelope
{
}
