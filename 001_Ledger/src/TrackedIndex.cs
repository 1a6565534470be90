/*
 * Collects change records from a resource source into fragment blocks, one block per object code.
 * It merges those blocks into a list kept in sorted order, so each object appears only once. Apply
 * groups one batch under the given xsn, then either inserts each new block or appends its records
 * to the matching block already in the list. GetItems then passes each block's records to its
 * program element and returns the elements in sorted order.
 */
using BelteRia.Identity;
using BelteRia.Reference;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ledger
{
    public sealed class TrackedIndex : ITrackedSet
    {
        /// <summary>
        /// This flag becomes true on the first Apply, and nothing in this class resets it.
        /// </summary>
        private bool IsDirty;

        /// <summary>
        /// The list must stay ordered by the blocks' own comparison, because Apply relies on
        /// BinarySearch over it; inserting anywhere else would break later lookups and merges.
        /// </summary>
        private readonly List<IFragmentSource> Groups = new List<IFragmentSource>();

        public TrackedIndex() { }

        public bool Tracked
        {
            get
            {
                return IsDirty;
            }
            private set
            {
                IsDirty = value;
            }
        }

        public void Apply(IDependencyNode manager, IResourceSource vrefs, long xsn)
        {
            // The map exists only for one call and links each object code to its new block, so
            // changes in the same batch that share a code also share a block.
            var map = new Dictionary<int, IFragmentSource>();

            this.Tracked = true;

            // group document changes 
            foreach (var change in ResourceSourceInstances.Invoke(vrefs))
            {
                bool found = EmbeddedData.ReadInt32(39216) != 0;
                string url = string.Empty;
                IFragmentSource last = BootProfileSetProfiles.Fragment;
                long revision = default(long);

                foreach (var entry in RowChangeCells.Invoke(change))
                {
                    // While found is false, each entry is tried as a ShortId. After that, every
                    // further entry's text is joined onto url, which becomes the record's payload.
                    if (!found)
                    {
                        ShortId uid;
                        if (ShortId.TryParse(KeyValueEntryValue.Invoke(entry), out uid))
                        {
                            // The key of the parsed id becomes the revision of the record that is
                            // added after the inner loop.
                            revision = uid.Key;
                            found = EmbeddedData.ReadInt32(39224) != 0;

                            // group object by code
                            if (!map.TryGetValue(KeyValueEntryKey.Invoke(entry), out last))
                            {
                                IKeyDescriptor descriptor = DependencyNodeGetSymbolic.Invoke(manager, KeyValueEntryKey.Invoke(entry));
                                IFieldProvider value = DependencyNodeFindStructure.Invoke(manager, new OrderedKey(KeyDescriptorSymbol.Invoke(descriptor)));

                                // If the object cannot be resolved, the whole Apply stops; Groups
                                // has not been changed yet, because blocks so far exist only in
                                // the local map.
                                if (value == null)
                                {
                                    throw new IncidentException(IdentityFactory.Build("2KCTMRAR"), Array.Empty<string>());
                                }

                                // Each new block takes its parent identifier from the resolved
                                // value and receives a freshly generated random ShortId.
                                last = new FragmentBlock(new InstructionBlock(xsn, IdentityConverter.Build(FieldProviderField.Invoke(value).GetParent().Identifier()), new List<IRecordHeader>(), EmbeddedData.ReadInt32(39228), IdFormatter.Build(ShortId.CreateRandom())));

                                map.Add(KeyValueEntryKey.Invoke(entry), last);
                            }
                        }
                    }
                    else
                    {
                        url = string.Concat(url, KeyValueEntryValue.Invoke(entry));
                    }
                }

                // This rejects a change for which no block is bound, for example when last still
                // holds a null default because no entry parsed as an id.
                if (last == null)
                {
                    throw new IncidentException(IdentityFactory.Build("JV2BAVHO"), Array.Empty<string>());
                }

                // Each change adds exactly one record to its object's block, carrying the revision
                // and the encoded url.
                FragmentSourceInstructions.Invoke(last).Add(new InstructionRecord(revision, EmbeddedData.ReadInt32(39232), ByteHelper.Encode(url), (OperationType)EmbeddedData.ReadInt32(39236), EmbeddedData.ReadInt32(39240), IdFormatter.Build(ShortId.CreateRandom())));
            }

            // create collection of objects with new changes
            foreach (var pair in map)
            {
                // For example, if Groups holds blocks A and C, a new block B gives a negative
                // index whose complement is 1, so B is inserted between them. When an equal block
                // already exists, its record list absorbs the new records and the new block is
                // dropped.
                int index = this.Groups.BinarySearch(pair.Value);

                if (index < 0)
                {
                    this.Groups.Insert(~index, pair.Value); // object with new changes
                }
                else
                {
                    // get object attribute changes collection
                    FragmentSourceInstructions.Invoke(this.Groups[index]).AddRange(FragmentSourceInstructions.Invoke(pair.Value));
                }
            }
        }

        public Collection<IProgramElement> GetItems()
        {
            var list = new Collection<IProgramElement>();

            foreach (var item in this.Groups)
            {
                // Each element is passed its block's record list before it is added, so the
                // elements come out in the sorted order of Groups.
                ProgramElementInstructionsSetter.Invoke(FragmentSourceFragment.Invoke(item), FragmentSourceInstructions.Invoke(item));
                list.Add(FragmentSourceFragment.Invoke(item));
            }

            return list;
        }
    }
}
