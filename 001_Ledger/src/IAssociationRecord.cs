/*
 * Describes an association between a host and a donor, each held both as a string and as an
 * IModelEntity, together with tag values, peer entries, a cardinality and an AggLock setting.
 * Every property is settable except ReadHash and LinearId8, and four boolean queries report
 * further state.
 */
namespace Ledger
{
    using System.Collections.Generic;
    using BelteRia.Reference;

    public interface IAssociationRecord
    {
        string InversionId {
            get;
            set;
        }
        string ProgramId {
            get;
            set;
        }
        string Host {
            get;
            set;
        }
        string Donor {
            get;
            set;
        }
        string RevisionId {
            get;
            set;
        }
        Cardinality Cardinality {
            get;
            set;
        }
        AggLock AggLock {
            get;
            set;
        }
        IEnumerable<ITagValue> AssociateTags {
            get;
            set;
        }
        IEnumerable<IPeerInfo> Associations {
            get;
            set;
        }
        /// <summary>
        /// ReadHash and LinearId8 have no setter, so only the implementing type supplies their
        /// values.
        /// </summary>
        int ReadHash { get; }
        string LinearId8 { get; }
        IModelEntity HostEntity {
            get;
            set;
        }
        IModelEntity DonorEntity {
            get;
            set;
        }
        bool Remote {
            get;
            set;
        }
        bool IsLocked();
        bool IsShared();
        bool IsArchived();
        bool IsVerified();
    }
}
