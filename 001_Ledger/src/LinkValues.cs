/*
 * ReferenceRecord decides whether it is locked by picking one check from its lock mode and
 * cardinality: IsShared for the host side or IsVerified for the pairs, with IsArchived as the
 * donor-side twin of IsShared. All three scan Associations, whose pairs supply per-side
 * attributes. Each record type carries a get-only ReadHash and LinearId8 fixed at construction,
 * plus a static TypeHash read from embedded data.
 */
using System;
using System.Collections.Generic;
using BelteRia.Reference;

namespace Ledger;

public sealed class ReferenceRecord : IAssociationRecord
{
    public string InversionId { get; set; }
    public string ProgramId { get; set; }
    public string Host { get; set; }
    public string Donor { get; set; }
    public string RevisionId { get; set; }
    public Cardinality Cardinality { get; set; }
    public AggLock AggLock { get; set; }
    public IEnumerable<ITagValue> AssociateTags { get; set; }
    public IEnumerable<IPeerInfo> Associations { get; set; }
    
    /// <summary>
    /// ReadHash and LinearId8 are get-only, so these optional arguments are the only way to set
    /// them; HostEntity, DonorEntity and Remote stay null and false until assigned.
    /// </summary>
    public ReferenceRecord(
        string inversionId
        , string programId
        , string host
        , string donor
        , string revisionId
        , Cardinality cardinality
        , AggLock aggLock
        , IEnumerable<ITagValue> associateTags
        , IEnumerable<IPeerInfo> associations 
        , int readHash = 0
        , string linearId8 = "IDENTITY"
    )
    {
        InversionId = inversionId;
        ProgramId = programId;
        Host = host;
        Donor = donor;
        RevisionId = revisionId;
        Cardinality = cardinality;
        AggLock = aggLock;
        AssociateTags = associateTags;
        Associations = associations;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }
    
    /// <summary>
    /// Expression-bodied, so EmbeddedData is read again on every access rather than cached.
    /// </summary>
    public static int TypeHash => EmbeddedData.ReadInt32(9912);
    public int ReadHash { get; }
    public string LinearId8 { get; }
    
    public IModelEntity HostEntity { get; set; }
    public IModelEntity DonorEntity { get; set; }
    public bool Remote { get; set; }

    /// <summary>
    /// Spawn mode wins outright with false; the host check runs only under one-to-many with Host
    /// mode, otherwise Bind mode falls to IsVerified, which returns false under the same
    /// one-to-many check, so one-to-many with Bind is never locked.
    /// </summary>
    public bool IsLocked()
    {
        if (AggLock.Spawn()) return false;

        if (Cardinality.OneToMany(Host, Donor))
        {
            if (AggLock.Host()) return IsShared();
        }
        
        if (AggLock.Bind()) return IsVerified();

        return false;
    }
    
    public bool IsShared()
    {
        if (!Host.HasValue()) return false;
        
        if (Host.Aggregated()) return true;
        
        // An empty Associations gives false; a null one throws here once Host has a value and is
        // not aggregated.
        foreach (var assoc in Associations)
        {
            var embedded = assoc.HostAttribute;
            // && binds tighter than ||, so a pair counts when its attribute is unspawned, or when
            // it is both unbound and unaggregated; unbound alone is not enough.
            if (embedded.Unspawned() 
                || embedded.Unbound() 
                && embedded.Unaggregated()
               ) return true;
        }

        return false;
    }
    
    /// <summary>
    /// Mirrors IsShared on the donor side, using each pair's donor attribute with the same
    /// precedence rule.
    /// </summary>
    public bool IsArchived()
    {
        if (!Donor.HasValue()) return false;

        if (Donor.Aggregated()) return true;
        
        foreach (var assoc in Associations)
        {
            var embedded = assoc.DonorAttribute;
            if (embedded.Unspawned() 
                || embedded.Unbound() 
                && embedded.Unaggregated()
               ) return true;
        }

        return false;
    }
    
    public bool IsVerified()
    {
        if (Cardinality.OneToMany(Host, Donor)) return false;
        
        // Unlike the side checks, aggregation is ignored here: any pair with either side unspawned
        // or unbound makes the result true.
        foreach (var assoc in Associations)
        {
            var hostAttribute = assoc.HostAttribute;
            var donorAttribute = assoc.DonorAttribute;
            if (hostAttribute.Unspawned() || donorAttribute.Unspawned()) return true;
            if (hostAttribute.Unbound() || donorAttribute.Unbound()) return true;
        }

        return false;
    }
    
}

public sealed class TagPair : ITagValue
{
    public string Tag { get; set; }
    
    public string Value { get; set; }
    
    public TagPair(string tag, string value, int readHash = 0, string linearId8 = "IDENTITY") 
    {
        Tag = tag;
        Value = value;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public static int TypeHash => EmbeddedData.ReadInt32(9964);
    public int ReadHash { get; }
    public string LinearId8 { get; }
}

public sealed class ReferencePair : IPeerInfo
{
    public string Host { get; set; }
    public string Donor { get; set; }

    public ReferencePair(string host, string donor, int readHash = 0, string linearId8 = "IDENTITY")
    {
        Host = host;
        Donor = donor;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public static int TypeHash => EmbeddedData.ReadInt32(9968);
    public int ReadHash { get; }
    public string LinearId8 { get; }
    
    /// <summary>
    /// The constructor leaves both null; they must be assigned afterwards.
    /// </summary>
    public IColumnDefinition HostAttribute { get; set; }
    public IColumnDefinition DonorAttribute { get; set; }
}
