/*
 * The status (pcr) of an Invoker reply that ForwardingHelper checks: a failure reply carries
 * a PcrEvent, a not-found reply a PcrRecord.
 */
namespace Ledger;

public sealed partial class StatusCode
{
    public static readonly StatusCode FAILURE = new(500);

    public static readonly StatusCode NOTFOUND = new(404);

    private StatusCode(int value) => Value = value;

    public int Value { get; }
}
