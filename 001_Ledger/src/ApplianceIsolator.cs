/*
 * Keeps two sorted lists, one of appliance allocations and one of the mount records they carry, so
 * that an allocation can be found by appliance id and a program key can be mapped to a linked key.
 * Every registration goes through the private Isolate. It inserts or replaces the allocation by
 * binary search, then merges each of the allocation's mount records into the second list the same
 * way. Both Find methods read only what Isolate has added. The static factories hold no state: two
 * of them wrap constructors, and CreateAutoBootStrap builds a full bootstrap with a transaction
 * entry and a registry entry for one directory and port.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using BelteRia.Identity;
using BelteRia.Reference;
using BelteRia.Registry.Interfaces;

namespace Ledger;

public sealed class ApplianceIsolator : IsolationBase, IIdIndex
{
    private static string? Identity;

    /// <summary>
    /// Kept in ascending order by the default comparer, so BinarySearch can both locate entries and
    /// give insertion points. A duplicate replaces the stored entry in place, so the list holds at
    /// most one entry per comparison key.
    /// </summary>
    private readonly List<IApplianceAllocation> InsulationList = new();
    /// <summary>
    /// Mount records from every registered allocation, sorted the same way. Find(long) scans this
    /// list linearly, so the order only decides which match is reached first.
    /// </summary>
    private readonly List<IMountRecord> SequesterList = new();

    /// <summary>
    /// Registering the same appliance id again replaces the earlier allocation, because Isolate
    /// overwrites on an exact BinarySearch hit.
    /// </summary>
    public void Isolate(ShortId applianceId, IEnumerable<IMountRecord> allocations) => Isolate(new ApplianceAllocation(applianceId, allocations));

    public bool Find(ShortId applianceId, out IApplianceAllocation? isolation)
    {
        isolation = null;

        // The probe carries no mount records. It only has to compare equal to a stored allocation
        // for BinarySearch to return that entry's index.
        ApplianceAllocation target = new(applianceId, Array.Empty<IMountRecord>());

        // A negative result means no match, so isolation stays null and the method returns false.
        int index = InsulationList.BinarySearch(target);

        if (index >= 0)
        {
            isolation = InsulationList[index];
        }

        return index >= 0;
    }

    public long Find(long programKey)
    {
        // On an empty list the loop never runs, and the not-found incident after it is thrown.
        foreach (IMountRecord sequester in SequesterList)
        {
            // The program key is parsed inside the loop, so a key that cannot be parsed throws
            // only when at least one record exists.
            if (!ShortId.TryParse(programKey, out ShortId provider))
            {
                throw new IncidentException(ErrorCatalog.Get("HZLRZL19"), Array.Empty<string>());
            }

            // Uses an ordinal, case-sensitive comparison of the formatted provider key with the
            // record's key. The first record that matches decides the result.
            if (string.CompareOrdinal(ShortIdToString.Format(provider), MountRecordProgramId.Get(sequester)) == 0)
            {
                // A matching record whose linked key does not parse throws rather than being
                // skipped, so later records are never tried.
                if (!ShortId.TryParse(MountRecordApplianceId.Get(sequester), out ShortId link))
                {
                    throw new IncidentException(ErrorCatalog.Get("GLBM2ZBY"), Array.Empty<string>());
                }

                return link.Key;
            }
        }

        throw new IncidentException(ErrorCatalog.Get("9KZTS41A"), Array.Empty<string>());
    }

    public static IAllocationRecord CreateIsolationRecord(
        ShortId requester,
        ShortId source,
        IExecutionSettings claim,
        IPageRecord type,
        string context,
        IEnumerable<IFileContent> applicable,
        bool sequence) => new ApparatusAllocation(requester, source, claim, type, context, applicable, sequence);

    public static IBootConfig CreateBootStrapLink(
        IBootStrap bootStrap,
        BelteRia.Reference.Compress compress) => new CompressedBootStrap(
            bootStrap,
            compress,
            EmbeddedData.ReadInt32(15832),
            "IDENTITY");

    public static IBootStrap CreateAutoBootStrap(
        string resolve,
        string audition,
        ShortId participant,
        ushort listening)
    {
        // Directory.Exists returns false for null, so a null path reaches the check below and
        // throws before CreateDirectory is called. An existing directory is used as it is.
        if (!Directory.Exists(resolve))
        {
            if (resolve == null)
            {
                throw new IncidentException(ErrorCatalog.Get("74VCNEXV"), Array.Empty<string>());
            }

            Directory.CreateDirectory(resolve);
        }

        // Every mount and every entry gets a fresh random key, so two calls with the same
        // arguments produce configurations with different ids.
        PartitionMount transactionMount = new(
            (ArityKind)(byte)EmbeddedData.ReadInt32(15836),
            null,
            null,
            EmbeddedData.ReadInt32(15840),
            ShortIdToString.Format(ShortId.CreateRandom()));

        // The transaction entry has a single page, and the resolve directory is passed for both of
        // its path arguments.
        Collection<IPageRecord> transactionPages = new()
        {
            new ProgramConfiguration(
                "TRANSACT",
                (ComponentKind)(byte)EmbeddedData.ReadInt32(15872),
                resolve,
                resolve,
                EmbeddedData.ReadInt32(15876) != 0,
                EmbeddedData.ReadInt32(15880),
                ((Apparatus)EmbeddedData.ReadInt64(15884)).ToString(),
                "Serial Transaction Coordinator",
                "Serial Transaction Coordinator (STC) history",
                new Collection<IArchiveEntry>(),
                EmbeddedData.ReadInt32(15892),
                "IDENTITY")
        };

        ConfigurationEntry transaction = new(
            transactionMount,
            (Track)EmbeddedData.ReadInt32(15844),
            (LevelKind)(byte)EmbeddedData.ReadInt32(15848),
            EmbeddedData.ReadInt32(15852) != 0,
            EmbeddedData.ReadInt32(15856) != 0,
            "EN-gb",
            new EncryptionSettings(
                (ToggleState2)(byte)EmbeddedData.ReadInt32(15860),
                Array.Empty<byte>(),
                Array.Empty<byte>(),
                EmbeddedData.ReadInt32(15864),
                "IDENTITY"),
            EmbeddedData.ReadInt32(15868) != 0,
            transactionPages,
            EmbeddedData.ReadInt32(15896),
            ShortIdToString.Format(ShortId.CreateRandom()));

        PartitionMount registryMount = new(
            (ArityKind)(byte)EmbeddedData.ReadInt32(15900),
            null,
            null,
            EmbeddedData.ReadInt32(15904),
            ShortIdToString.Format(ShortId.CreateRandom()));

        // Six pages, all rooted in the same directory and built with the same argument order as
        // the transaction page, differing only in name, descriptions and the values read.
        Collection<IPageRecord> registryPages = new()
        {
            new ProgramConfiguration(
                "REGISTRY",
                (ComponentKind)(byte)EmbeddedData.ReadInt32(15936),
                resolve,
                resolve,
                EmbeddedData.ReadInt32(15940) != 0,
                EmbeddedData.ReadInt32(15944),
                ((Apparatus)EmbeddedData.ReadInt64(15948)).ToString(),
                "Registry",
                "BootStrap and Profile configurations",
                new Collection<IArchiveEntry>(),
                EmbeddedData.ReadInt32(15956),
                "IDENTITY"),
            new ProgramConfiguration(
                "INCIDENT",
                (ComponentKind)(byte)EmbeddedData.ReadInt32(15960),
                resolve,
                resolve,
                EmbeddedData.ReadInt32(15964) != 0,
                EmbeddedData.ReadInt32(15968),
                ((Apparatus)EmbeddedData.ReadInt64(15972)).ToString(),
                "Incident",
                "System, Service, and User incidents",
                new Collection<IArchiveEntry>(),
                EmbeddedData.ReadInt32(15980),
                "IDENTITY"),
            new ProgramConfiguration(
                "BINDBASE",
                (ComponentKind)(byte)EmbeddedData.ReadInt32(15984),
                resolve,
                resolve,
                EmbeddedData.ReadInt32(15988) != 0,
                EmbeddedData.ReadInt32(15992),
                ((Apparatus)EmbeddedData.ReadInt64(15996)).ToString(),
                "BindBase",
                "Binary Integrated Data (BIND)",
                new Collection<IArchiveEntry>(),
                EmbeddedData.ReadInt32(16004),
                "IDENTITY"),
            new ProgramConfiguration(
                "COMPOSER",
                (ComponentKind)(byte)EmbeddedData.ReadInt32(16008),
                resolve,
                resolve,
                EmbeddedData.ReadInt32(16012) != 0,
                EmbeddedData.ReadInt32(16016),
                ((Apparatus)EmbeddedData.ReadInt64(16020)).ToString(),
                "Composer",
                "Composition and domain modeling",
                new Collection<IArchiveEntry>(),
                EmbeddedData.ReadInt32(16028),
                "IDENTITY"),
            new ProgramConfiguration(
                "SERVICES",
                (ComponentKind)(byte)EmbeddedData.ReadInt32(16032),
                resolve,
                resolve,
                EmbeddedData.ReadInt32(16036) != 0,
                EmbeddedData.ReadInt32(16040),
                ((Apparatus)EmbeddedData.ReadInt64(16044)).ToString(),
                "Services",
                "gRPC methods",
                new Collection<IArchiveEntry>(),
                EmbeddedData.ReadInt32(16052),
                "IDENTITY"),
            new ProgramConfiguration(
                "TRIGGERS",
                (ComponentKind)(byte)EmbeddedData.ReadInt32(16056),
                resolve,
                resolve,
                EmbeddedData.ReadInt32(16060) != 0,
                EmbeddedData.ReadInt32(16064),
                ((Apparatus)EmbeddedData.ReadInt64(16068)).ToString(),
                "Triggers",
                "Incident trigger explanations",
                new Collection<IArchiveEntry>(),
                EmbeddedData.ReadInt32(16076),
                "IDENTITY")
        };

        ConfigurationEntry registry = new(
            registryMount,
            (Track)EmbeddedData.ReadInt32(15908),
            (LevelKind)(byte)EmbeddedData.ReadInt32(15912),
            EmbeddedData.ReadInt32(15916) != 0,
            EmbeddedData.ReadInt32(15920) != 0,
            "EN-gb",
            new EncryptionSettings(
                (ToggleState2)(byte)EmbeddedData.ReadInt32(15924),
                Array.Empty<byte>(),
                Array.Empty<byte>(),
                EmbeddedData.ReadInt32(15928),
                "IDENTITY"),
            EmbeddedData.ReadInt32(15932) != 0,
            registryPages,
            EmbeddedData.ReadInt32(16080),
            ShortIdToString.Format(ShortId.CreateRandom()));

        // For example, audition "Node" and listening 5000 give "Node 5000" here, and "Node
        // AutoBoot bootstrap profile listening on 5000" for cycleString.
        string messageString = $"{audition} {listening}";

        string libraryName = string.Concat(" ", audition, " AutoBoot");
        string cycleString = $"{audition} AutoBoot bootstrap profile listening on {listening}";

        // The endpoint uses the given port. The two entries go into the settings collection in
        // transaction-then-registry order, and the account collection starts empty.
        return new BootstrapConfig(
            audition,
            ShortIdToString.Format(participant),
            messageString,
            libraryName,
            cycleString,
            new ServiceEndpoint(listening, null, null, EmbeddedData.ReadInt32(16100), "IDENTITY"),
            new Collection<IExecutionSettings> { transaction, registry },
            new Collection<IAccountRecord>(),
            EmbeddedData.ReadInt32(16104),
            "IDENTITY");
    }

    private void Isolate(IApplianceAllocation insulation)
    {
        // When there is no match, BinarySearch returns the bitwise complement of the insertion
        // point. For stored keys 2, 5, 9, inserting 7 returns ~2 = -3, and ~(-3) = 2 puts it
        // between 5 and 9.
        int index = InsulationList.BinarySearch(insulation);

        if (index < 0)
        {
            InsulationList.Insert(~index, insulation);
        }
        else
        {
            foreach (IMountRecord stale in ApplianceAllocationAllocations.Get(InsulationList[index]))
            {
                SequesterList.Remove(stale);
            }

            InsulationList[index] = insulation;
        }

        // Each mount record is merged on its own. A record that compares equal to one already
        // stored, even one from another allocation, overwrites it.
        foreach (IMountRecord sequester in ApplianceAllocationAllocations.Get(insulation))
        {
            index = SequesterList.BinarySearch(sequester);

            if (index < 0)
            {
                SequesterList.Insert(~index, sequester);
            }
            else
            {
                SequesterList[index] = sequester;
            }
        }
    }
}
