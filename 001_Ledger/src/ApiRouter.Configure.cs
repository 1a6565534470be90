/*
 * Configures this router from a profile in four passes, in order. First, each program from
 * ProfileLoad that is already contained is rejected, and programs whose ProgramRefKind byte matches
 * an embedded value have their resolved record registered as an asset. Second, each execution
 * settings entry is rejected if an allocation already exists for its id; otherwise each page's
 * files are loaded, either from archives fetched through a key list or from a ".data" file, then
 * isolated, and a background import is started. Third, every page is registered as an asset using
 * the flag recorded in the second pass, and last, matching programs are advanced. SerializeGraph
 * and BuildBundleBytes decode request bytes, and BuildBundleBytes re-enters Configure.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Threading;
using BelteRia.Bind.Interfaces;
using BelteRia.Identity;
using BelteRia.Reference;
using BelteRia.Registry.Interfaces;

namespace Ledger
{
    public sealed partial class ApiRouter : IClusterClient
    {
        public bool Booted { get { return booted; } private set { booted = value; } }

        /// <summary>
        /// Failures throw IncidentException partway through, so programs and earlier settings
        /// handled before the failing item may already be registered or importing.
        /// </summary>
        public void Configure(IProfile profile, ShortId ownerId, CancellationToken cancellationToken)
        {
            // The same dictionary drives the first and last passes, so both see the same set of
            // programs.
            Dictionary<ShortId, IProgramRef> programs = ProfileLoad.Get(profile);
            foreach (IProgramRef program in programs.Values)
            {
                // The duplicate check runs per program before that program is registered, so
                // earlier programs in this loop have already been handled when a later one is
                // rejected.
                if (Contains(ProgramRefId.Get(program)))
                {
                    throw new IncidentException(IdentityFactory.Create("P28021IE"), ProgramRefId.Get(program), Array.Empty<string>());
                }
                if ((byte)ProgramRefKind.Get(program) == EmbeddedData.ReadInt32(14600))
                {
                    // Only programs whose byte matches the embedded value reach Fetch, and the
                    // cancellation token is passed through to it.
                    IContractBinding contract = Fetch(ProgramRefId.Get(program), cancellationToken);
                    RegisterAsset(resolver.ResolveRecord(ClusterClientSerial.From(this), ProgramRefAccount.Get(program)), context, ProgramRefId.Get(program), ContractBindingTrack.Get(contract), EmbeddedData.ReadInt32(14604) != 0);
                }
            }
            // Maps each page's PageRecordLinearId8 to whether it took the parameter path; the third pass
            // reads it back, and Add throws ArgumentException if the same key appears twice, even
            // under different settings.
            Dictionary<string, bool> usesParameters = new Dictionary<string, bool>();
            foreach (IExecutionSettings settings in ProfileConfigurations.Get(profile))
            {
                // Rejects settings whose id already has an appliance allocation; the id is built
                // from the ExecutionSettingsLinearId8 string here, but the third pass must parse that same
                // string.
                if (TryGet(IdentityFactory.Create(ExecutionSettingsLinearId8.Get(settings)), out IApplianceAllocation existing))
                {
                    ShortId errorId = IdentityFactory.Create("SZAB95OH");
                    string[] errorArgs = new string[EmbeddedData.ReadInt32(14608)];
                    errorArgs[EmbeddedData.ReadInt32(14612)] = ExecutionSettingsLinearId8.Get(settings);
                    throw new IncidentException(errorId, errorArgs);
                }
                // Allocations are gathered per settings entry and handed to one background import
                // below.
                Collection<IAllocationRecord> allocations = new Collection<IAllocationRecord>();
                foreach (IPageRecord page in ExecutionSettingsPrograms.Get(settings))
                {
                    // A non-blank location is compared with "$usePars" using the embedded
                    // comparison mode; a blank one takes an embedded default flag.
                    bool usesParams = !string.IsNullOrWhiteSpace(PageRecordLocation.Get(page)) && PageRecordLocation.Get(page).Length != 0
                        ? string.Compare(PageRecordLocation.Get(page), "$usePars", (StringComparison)EmbeddedData.ReadInt32(14616)) == EmbeddedData.ReadInt32(14620)
                        : EmbeddedData.ReadInt32(14624) != 0;
                    List<IFileContent> files = new List<IFileContent>();
                    // The flag is recorded before any file is read, so a duplicate key fails
                    // before I/O.
                    usesParameters.Add(PageRecordLinearId8.Get(page), usesParams);
                    if (usesParams)
                    {
                        // The page name is split with a separator and options read from embedded
                        // data, and the part count must equal an embedded value or the raw name is
                        // reported.
                        string[] parts = PageRecordName.Get(page).Split((char)EmbeddedData.ReadInt32(14628), (StringSplitOptions)EmbeddedData.ReadInt32(14632));
                        if ((int)StringArrayLongLength.Count(parts) != EmbeddedData.ReadInt32(14636))
                        {
                            ShortId errorId = IdentityFactory.Create("O9C8NM4M");
                            string[] errorArgs = new string[EmbeddedData.ReadInt32(14640)];
                            errorArgs[EmbeddedData.ReadInt32(14644)] = PageRecordName.Get(page);
                            throw new IncidentException(errorId, errorArgs);
                        }
                        if (!ShortId.TryParse(PageRecordLinearId8.Get(page), out ShortId entryId))
                        {
                            ShortId errorId = IdentityFactory.Create("2FH9YEMC");
                            string[] errorArgs = new string[EmbeddedData.ReadInt32(14648)];
                            errorArgs[EmbeddedData.ReadInt32(14652)] = parts[EmbeddedData.ReadInt32(14656)];
                            throw new IncidentException(errorId, errorArgs);
                        }
                        // The source and version ids both come from positions in the split name
                        // and must parse as ShortId.
                        if (!ShortId.TryParse(parts[EmbeddedData.ReadInt32(14660)], out ShortId sourceId))
                        {
                            ShortId errorId = IdentityFactory.Create("Z2TQ8K8T");
                            string[] errorArgs = new string[EmbeddedData.ReadInt32(14664)];
                            errorArgs[EmbeddedData.ReadInt32(14668)] = parts[EmbeddedData.ReadInt32(14672)];
                            throw new IncidentException(errorId, errorArgs);
                        }
                        if (!ShortId.TryParse(parts[EmbeddedData.ReadInt32(14676)], out ShortId versionId))
                        {
                            ShortId errorId = IdentityFactory.Create("BK0NVYZH");
                            string[] errorArgs = new string[EmbeddedData.ReadInt32(14680)];
                            errorArgs[EmbeddedData.ReadInt32(14684)] = parts[EmbeddedData.ReadInt32(14688)];
                            throw new IncidentException(errorId, errorArgs);
                        }
                        long entryKey = entryId.Key;
                        // The array is sized from embedded data, and one slot holds a
                        // RevisionRecord with an empty byte payload, built from the parsed source
                        // and version keys and another name part.
                        ZipKey[] keys = ZipKeyArrayFactory.Create(EmbeddedData.ReadInt32(14692));
                        keys[EmbeddedData.ReadInt32(14696)] = new RevisionRecord(sourceId.Key, versionId.Key, parts[EmbeddedData.ReadInt32(14700)], Array.Empty<byte>(), EmbeddedData.ReadInt32(14704), "IDENTITY");
                        ZipKeyList keyList = new ZipKeyList(entryKey, keys, EmbeddedData.ReadInt32(14708), "IDENTITY");
                        // The key list is resolved through WriterHostPull, and every returned
                        // key's payload is unpacked as an archive and appended to this page's
                        // files.
                        foreach (ZipKey key in KeyedRecordCollection.Get(WriterHostPull.Get(ClusterClientTransactor.From(this), keyList, cancellationToken)))
                        {
                            files.AddRange(ZipArchives.ReadArchiveBytes(ZipKeyPayload.Get(key)));
                        }
                    }
                    else
                    {
                        // The location must form a Uri of the embedded kind before any file is
                        // read.
                        if (!Uri.TryCreate(PageRecordLocation.Get(page), (UriKind)EmbeddedData.ReadInt32(14712), out Uri location))
                        {
                            ShortId errorId = IdentityFactory.Create("SR0X89D0");
                            string[] errorArgs = new string[EmbeddedData.ReadInt32(14716)];
                            errorArgs[EmbeddedData.ReadInt32(14720)] = PageRecordLocation.Get(page);
                            throw new IncidentException(errorId, errorArgs);
                        }
                        // Example on Unix: location "/srv/data", entry key "A1" and name "page"
                        // give "/srv/data/A1/page.data"; a rooted entry key would replace the
                        // location entirely in Path.Combine.
                        string folder = Path.Combine(PageRecordLocation.Get(page), PageRecordLinearId8.Get(page));
                        string dataPath = $"{folder}{Path.DirectorySeparatorChar}{PageRecordName.Get(page)}.data";
                        files.AddRange(ZipArchives.ReadArchive(dataPath));
                    }
                    try
                    {
                        // Each page gets a fresh random id. The last argument is an embedded flag
                        // when ExecutionSettingsTrack equals one embedded value, and otherwise is true only
                        // when it equals a second one.
                        allocations.Add(ApplianceIsolator.CreateIsolationRecord(ownerId, ShortId.CreateRandom(), settings, page, PageRecordName.Get(page), files, (int)ExecutionSettingsTrack.Get(settings) == EmbeddedData.ReadInt32(14732) ? EmbeddedData.ReadInt32(14740) != 0 : (int)ExecutionSettingsTrack.Get(settings) == EmbeddedData.ReadInt32(14736)));
                    }
                    catch (Exception ex)
                    {
                        ShortId errorId = IdentityFactory.Create("S7V782L7");
                        Exception inner = ex;
                        string[] errorArgs = new string[EmbeddedData.ReadInt32(14744)];
                        errorArgs[EmbeddedData.ReadInt32(14748)] = PageRecordLocation.Get(page);
                        throw new IncidentException(errorId, inner, errorArgs);
                    }
                }
                // Settings with no pages start no import; new CultureInfo throws
                // CultureNotFoundException for an unknown culture name.
                if (allocations.Count != 0)
                {
                    ImportInBackground(this, new ApplianceProfile(IdentityFactory.Create(ExecutionSettingsLinearId8.Get(settings)), new CultureInfo(ExecutionSettingsCulture.Get(settings)), ExecutionSettingsCsMeta.Get(settings), ExecutionSettingsCsContent.Get(settings), ExecutionSettingsTrack.Get(settings), PartitionInfo2Mounting.Get(ExecutionSettingsMemory.Get(settings)), allocations), ExecutionSettingsWait.Get(settings), cancellationToken);
                }
            }
            // Registration runs only after every settings entry has been allocated without error.
            foreach (IExecutionSettings settings in ProfileConfigurations.Get(profile))
            {
                if (!ShortId.TryParse(ExecutionSettingsLinearId8.Get(settings), out ShortId settingsId))
                {
                    ShortId errorId = IdentityFactory.Create("HDU8R4P4");
                    string[] errorArgs = new string[EmbeddedData.ReadInt32(14752)];
                    errorArgs[EmbeddedData.ReadInt32(14756)] = ExecutionSettingsLinearId8.Get(settings);
                    throw new IncidentException(errorId, errorArgs);
                }
                foreach (IPageRecord page in ExecutionSettingsPrograms.Get(settings))
                {
                    // A page missing from the recorded flags throws instead of defaulting to
                    // either path.
                    if (!usesParameters.TryGetValue(PageRecordLinearId8.Get(page), out bool usesParams))
                    {
                        ShortId errorId = IdentityFactory.Create("IC7NG536");
                        string[] errorArgs = new string[EmbeddedData.ReadInt32(14760)];
                        errorArgs[EmbeddedData.ReadInt32(14764)] = PageRecordLinearId8.Get(page);
                        throw new IncidentException(errorId, errorArgs);
                    }
                    if (!ShortId.TryParse(PageRecordLinearId8.Get(page), out ShortId entryId))
                    {
                        ShortId errorId = IdentityFactory.Create("L4H1F0KZ");
                        string[] errorArgs = new string[EmbeddedData.ReadInt32(14768)];
                        errorArgs[EmbeddedData.ReadInt32(14772)] = PageRecordLinearId8.Get(page);
                        throw new IncidentException(errorId, errorArgs);
                    }
                    if (usesParams)
                    {
                        // When fallbackSource is set, every parameter-path page registers against
                        // it, and the archive service is not consulted.
                        if (fallbackSource == null)
                        {
                            IArchiveService archive = WriterHostTransactDepositor.Get(ClusterClientTransactor.From(this));
                            if (archive == null)
                            {
                                ShortId errorId = IdentityFactory.Create("Q0ZELK0K");
                                string[] errorArgs = new string[EmbeddedData.ReadInt32(14776)];
                                errorArgs[EmbeddedData.ReadInt32(14780)] = PageRecordLinearId8.Get(page);
                                throw new IncidentException(errorId, errorArgs);
                            }
                            // Remove cuts an embedded-length run starting an embedded offset back
                            // from the end of the archive string, and throws
                            // ArgumentOutOfRangeException if the string is shorter than that
                            // offset.
                            string project = ArchiveServiceWritePath.Get(archive);
                            RegisterAsset(ClusterClientSerial.From(this), entryId, settingsId, project.Remove(project.Length - EmbeddedData.ReadInt32(14784), EmbeddedData.ReadInt32(14788)), ExecutionSettingsTrack.Get(settings), CreateUriEntries(settingsId, page));
                        }
                        else
                        {
                            RegisterAsset(ClusterClientSerial.From(this), entryId, settingsId, fallbackSource, ExecutionSettingsTrack.Get(settings), EmbeddedData.ReadInt32(14792) != 0);
                        }
                    }
                    else
                    {
                        // Non-parameter pages register against their own location string.
                        RegisterAsset(ClusterClientSerial.From(this), entryId, settingsId, PageRecordLocation.Get(page), ExecutionSettingsTrack.Get(settings), CreateUriEntries(settingsId, page));
                    }
                }
            }
            // Advancing runs last, after all assets are registered, and only for programs whose
            // byte matches a second embedded value.
            foreach (IProgramRef program in programs.Values)
            {
                if ((byte)ProgramRefKind.Get(program) == EmbeddedData.ReadInt32(14796))
                {
                    ShortId programId = ProgramRefId.Get(program);
                    Advance(programId.Key, EmbeddedData.ReadInt32(14800));
                }
            }
        }

        /// <summary>
        /// Decodes a ReadQuery with the given compression, loads its graph, and returns the wrapped
        /// graph encoded with the same compression; a null query throws.
        /// </summary>
        private byte[] SerializeGraph(byte[] data, Compress compression, CancellationToken cancellationToken)
        {
            ReadQuery query = ClusterClientSerial.From(this).Deserialize<ReadQuery>(data, compression);
            if (query == null)
            {
                throw new IncidentException(IdentityFactory.Create("IT4TW8QI"), Array.Empty<string>());
            }
            IGraph graph = Read(query, cancellationToken);
            return ClusterClientSerial.From(this).Serialize<GraphSource2>(GraphWrapper.Wrap(graph), compression);
        }

        /// <summary>
        /// The result is always an empty array; the useful effect is running Configure with the
        /// decoded profile.
        /// </summary>
        private byte[] BuildBundleBytes(byte[] data, Compress compression, ShortId applianceId, CancellationToken cancellationToken)
        {
            ProfileReference reference = ClusterClientSerial.From(this).Deserialize<ProfileReference>(data, compression);
            if (reference == null)
            {
                throw new IncidentException(new ShortId("1ZDYCBAC"), Array.Empty<string>());
            }
            // The reference's string must equal this router's formatted ClusterClientRealmId ordinally, and a
            // mismatch reports both values.
            if (string.CompareOrdinal(RealmLocationRealmId.Get(ProfileBoot.Get(ProfileBindingProfile.Get(reference))), IdFormatter.Format(ClusterClientRealmId.From(this))) != 0)
            {
                ShortId errorId = new ShortId("QPWEVGF1");
                string[] errorArgs = new string[EmbeddedData.ReadInt32(14804)];
                errorArgs[EmbeddedData.ReadInt32(14808)] = RealmLocationRealmId.Get(ProfileBoot.Get(ProfileBindingProfile.Get(reference)));
                errorArgs[EmbeddedData.ReadInt32(14812)] = IdFormatter.Format(ClusterClientRealmId.From(this));
                throw new IncidentException(errorId, errorArgs);
            }
            // applianceId becomes the owner id of every isolation record created by Configure.
            Configure(ProfileBindingProfile.Get(reference), applianceId, cancellationToken);
            return Array.Empty<byte>();
        }
    }
}
