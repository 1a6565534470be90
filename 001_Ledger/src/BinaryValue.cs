/*
 * A value that a binary reader decodes from a buffer.
 */
namespace Ledger;

public partial class BinaryValue
{
}
