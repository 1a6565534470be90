/*
 * Call proxy; the exception as an AggregateException, or null.
 */
namespace Ledger;

internal static partial class AggregateExceptionResolver
{
    internal static System.AggregateException? Resolve(System.Exception exception) => exception as System.AggregateException;
}
