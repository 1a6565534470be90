/*
 * A payload of bytes.
 */
namespace Ledger;

public partial interface IBinaryPayload
{
    byte[] Binary { get; }
}
