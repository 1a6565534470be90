/*
 * .NET Framework's nint (IntPtr) shows no nint.Zero to C#; this gives the net48 build the
 * form ApiRouter.Write compares with.
 */
#if NETFRAMEWORK
namespace Ledger;

internal static class NativeIntPolyfill
{
    extension(nint)
    {
        internal static nint Zero => 0;
    }
}
#endif
