/*
 * The base class of ApplianceIsolator. Its callers use no member of it.
 */
namespace Ledger;

public abstract partial class IsolationBase
{
}
