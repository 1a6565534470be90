/*
 * Describes a trigger by id, optional revision, arguments, program contexts and inner strings,
 * with a byte depth and a nested collection of further descriptors, so descriptors can form a
 * tree.
 */
#nullable enable
namespace Ledger
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public interface ITriggerDescriptor
    {
        string TriggerId {
            get;
            set;
        }
        /// <summary>
        /// The only member the enabled nullable context lets hold null.
        /// </summary>
        string? RevisionId {
            get;
            set;
        }
        IEnumerable<string> Arguments {
            get;
            set;
        }
        IEnumerable<IProgramInfo> Contexts {
            get;
            set;
        }
        IEnumerable<string> Inner {
            get;
            set;
        }
        byte Depth {
            get;
            set;
        }
        int ReadHash { get; }
        string LinearId8 { get; }
        string Key { get; }
        /// <summary>
        /// Get-only, so callers add to or remove from this collection rather than replacing it.
        /// </summary>
        Collection<ITriggerDescriptor> Nested { get; }
    }
}
