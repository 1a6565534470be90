/*
 * Holds the state of one comparable ISubject: identifiers, owner, flags, variance measures, a
 * profile and three lists. This part declares the fields and a constructor that takes only the
 * identifier.
 */
namespace Ledger
{
    using System;
    using System.Collections.ObjectModel;
    using BelteRia.Identity;
    using BelteRia.Protocol.Interfaces;

    [AccessLevelAttribute(ISubjectState.Public)]
    [AccessAttribute(ISubjectKind.Type)]
    public sealed partial class Subject: ISubject, IComparable, IComparable<ISubject>
    {
        private readonly ShortId id;
        private readonly ShortId elementIdentity;
        private readonly ShortId ownerId;
        private bool isActive;
        private readonly IVariance modelVariance;
        private readonly IVariance schemaVariance;
        private readonly IVariance baseVariance;
        private readonly IVariance fallbackVariance;
        private readonly Stage2 profile;
        private readonly string name;
        private readonly int order;
        private readonly bool isHidden;
        /// <summary>
        /// Each list is created empty for every instance, so it is never null; readonly fixes the
        /// reference, not the contents.
        /// </summary>
        private readonly Collection<IComparableSubject> entries = new();
        private readonly Collection<IVariance> elementList = new();
        private readonly Collection<IVariance> fieldList = new();
        private readonly object syncRoot = new();

        /// <summary>
        /// Sets only the identifier; this constructor leaves the other fields at their defaults.
        /// </summary>
        public Subject(ShortId id) => this.id = id;
    }
}
