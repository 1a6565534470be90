/*
 * The base of a binding, the set of contract descriptors that the serializers look up by
 * PcrHash. EventLog is the binding the code creates; its Append and Find do the work.
 */
namespace Ledger;

public abstract partial class BindingBase
{
}
