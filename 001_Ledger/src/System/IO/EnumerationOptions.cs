/*
 * .NET Framework has no EnumerationOptions, MatchType or Directory.EnumerateFiles(string,
 * string, EnumerationOptions); this gives the net48 build the forms ApiRouter.Remove uses, with
 * the options it sets: a subdirectory recursion flag (the buffer size only tunes .NET's reads, and
 * both match types treat "*.data" alike).
 */
#if NETFRAMEWORK
using System.Collections.Generic;

namespace System.IO
{
    internal enum MatchType
    {
        Simple = 0,
        Win32 = 1,
    }

    internal sealed class EnumerationOptions
    {
        public int BufferSize { get; set; }

        public MatchType MatchType { get; set; }

        public bool RecurseSubdirectories { get; set; }
    }

    internal static class DirectoryPolyfill
    {
        extension(Directory)
        {
            internal static IEnumerable<string> EnumerateFiles(string path, string searchPattern, EnumerationOptions options) =>
                Directory.EnumerateFiles(path, searchPattern, options.RecurseSubdirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
        }
    }
}
#endif
