/*
 * .NET Framework has no Enum.TryParse(Type, string, bool, out object); this gives the net48
 * build the form ObjectDeserializer uses to turn a stored value into an enum member.
 */
#if NETFRAMEWORK
using System;

namespace Ledger;

internal static class EnumPolyfill
{
    extension(Enum)
    {
        internal static bool TryParse(Type enumType, string? value, bool ignoreCase, out object? result)
        {
            try
            {
                result = Enum.Parse(enumType, value, ignoreCase);
                return true;
            }
            catch (Exception e) when (e is ArgumentException || e is OverflowException)
            {
                result = null;
                return false;
            }
        }
    }
}
#endif
