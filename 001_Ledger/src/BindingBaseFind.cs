/*
 * Call proxy; the contract descriptor a binding holds for a contract code, or null (EventLog.Find).
 */
namespace Ledger;

internal static partial class BindingBaseFind
{
    internal static IProgramDescriptor? Get(BindingBase binding, int pcr) => ((EventLog)binding).Find(pcr);

    internal static IProgramDescriptor? Invoke(BindingBase binding, int pcr) => Get(binding, pcr);
}
