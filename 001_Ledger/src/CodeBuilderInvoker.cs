/*
 * Call proxy; runs CodeBundle's builder delegate (a private type, hence the generic form)
 * with the request, the forwarded flag and the token, and lets its exceptions through unwrapped.
 */
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Ledger;

internal static partial class CodeBuilderInvoker
{
    internal static ICode? Invoke<TBuilder>(TBuilder builder, ICodeApi codeApi, bool forwarded, CancellationToken cancellationToken)
        where TBuilder : Delegate
    {
        try
        {
            return (ICode?)builder.DynamicInvoke(codeApi, forwarded, cancellationToken);
        }
        catch (TargetInvocationException ex) when (ex.InnerException != null)
        {
            ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            throw;
        }
    }
}
