/*
 * Turns a loaded schema envelope into an ordered run of Instance entries appended to Operations,
 * each paired with a collection of RegisterEntry key/value attributes. BuildModel works in fixed
 * phases: the model identity, one entry per setting pair, the model details, and one entry per
 * hook. Four passes over the envelope's entities follow, emitting entities with their tags, origin
 * columns, attributes with their tags, and locked associations with their navigations, tags and
 * peers. Each entry is built, filled, passed with its attributes to RowChangeCellsSetter, then added to
 * Operations. Cancellation is checked per entity, per attribute column and per locked association.
 */
using System.Collections.ObjectModel;
using System.Threading;
using Humanizer;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger
{
    public sealed partial class LocalizedCatalog : IElementRegistry
    {
        /// <summary>
        /// Appends to Operations and never clears it, so entries from an earlier call stay there
        /// and a second call adds a second full set. Each call also raises the maxDepth field
        /// again. A cancel throws OperationCanceledException from one of the
        /// ThrowIfCancellationRequested points, and every entry already added before that point
        /// stays in Operations.
        /// </summary>
        private void BuildModel(IRecordEnvelope envelope, CancellationToken cancellationToken)
        {
            // Called first, before any Instance is built and before the first Aliases lookup.
            // Moving it later would change that order for every phase below.
            IndexNode(envelope);

            // Every Instance gets five arguments: a key, a name, an empty attribute collection, an
            // embedded integer and the literal "IDENTITY". The key comes from KeyValueEntryKey
            // over a slot for a subject. The name casts an embedded integer to byte and then to
            // OperationType. The byte cast keeps only the low eight bits, so an integer of 258
            // would select value 2. Enum.ToString returns the member name, or plain digits when no
            // member has that value.
            var element = new Instance(
                KeyValueEntryKey.Invoke(ResolveEntry(subject01, EmbeddedData.ReadInt32(10460) != 0)),
                ((OperationType)(byte)EmbeddedData.ReadInt32(10464)).ToString(),
                new Collection<IKeyValueEntry>(),
                EmbeddedData.ReadInt32(10468),
                "IDENTITY");

            // The envelope's name and title are each stored under a key that KeyOf derives from
            // the ordinal entry for a subject. The trailing ReadInt32(...) != 0 arguments turn an
            // embedded integer into a bool, so any nonzero value means true.
            var attributes = new Collection<IKeyValueEntry>
            {
                new RegisterEntry(KeyOf.Invoke(ResolveOrdinal(subject01, EmbeddedData.ReadInt32(10472) != 0)), RecordEnvelopeProgramId.Invoke(envelope), EmbeddedData.ReadInt32(10476), "IDENTITY"),
                new RegisterEntry(KeyOf.Invoke(ResolveOrdinal(subject02, EmbeddedData.ReadInt32(10480) != 0)), RecordEnvelopeAlias.Invoke(envelope), EmbeddedData.ReadInt32(10484), "IDENTITY"),
            };

            // Every phase below keeps this order: the element goes to RowChangeCellsSetter together with
            // its attribute collection first, and only then is it added to Operations.
            RowChangeCellsSetter.Invoke(element, attributes);
            // Nothing in this method removes or reorders Operations entries. The identity entry
            // therefore always comes before every setting, hook, entity, column and association
            // entry from the same call.
            Operations.Add(element);

            // One entry per key/value pair yielded for the envelope. An empty sequence emits
            // nothing and control goes straight on to the model details.
            foreach (IKeyValue pair in RecordEnvelopeProgramTags.Invoke(envelope))
            {
                element = new Instance(
                    KeyValueEntryKey.Invoke(ResolveEntry(subject03, EmbeddedData.ReadInt32(10488) != 0)),
                    ((OperationType)(byte)EmbeddedData.ReadInt32(10492)).ToString(),
                    new Collection<IKeyValueEntry>(),
                    EmbeddedData.ReadInt32(10496),
                    "IDENTITY");

                // Four values are recorded for each pair: the pair's key, the envelope name, the
                // pair's value and the KeyValueValue value. Each sits under the key of a
                // different subject, subject03 to subject06.
                attributes = new Collection<IKeyValueEntry>();
                attributes.Add(new RegisterEntry(KeyOf.Invoke(ResolveOrdinal(subject03, EmbeddedData.ReadInt32(10500) != 0)), ProgramTagLinearId.Invoke(pair), EmbeddedData.ReadInt32(10504), "IDENTITY"));
                attributes.Add(new RegisterEntry(KeyOf.Invoke(ResolveOrdinal(subject04, EmbeddedData.ReadInt32(10508) != 0)), RecordEnvelopeProgramId.Invoke(envelope), EmbeddedData.ReadInt32(10512), "IDENTITY"));
                attributes.Add(new RegisterEntry(KeyOf.Invoke(ResolveOrdinal(subject05, EmbeddedData.ReadInt32(10516) != 0)), KeyValueTag.Invoke(pair), EmbeddedData.ReadInt32(10520), "IDENTITY"));
                attributes.Add(new RegisterEntry(KeyOf.Invoke(ResolveOrdinal(subject06, EmbeddedData.ReadInt32(10524) != 0)), ProgramTagValue.Invoke(pair), EmbeddedData.ReadInt32(10528), "IDENTITY"));

                RowChangeCellsSetter.Invoke(element, attributes);
                Operations.Add(element);
            }

            // The model details element takes its slot from subject07. The first attribute below
            // is keyed by subject07's entry as well, so the element and that attribute share a
            // subject.
            element = new Instance(
                KeyValueEntryKey.Invoke(ResolveEntry(subject07, EmbeddedData.ReadInt32(10532) != 0)),
                ((OperationType)(byte)EmbeddedData.ReadInt32(10536)).ToString(),
                new Collection<IKeyValueEntry>(),
                EmbeddedData.ReadInt32(10540),
                "IDENTITY");

            // The RecordEnvelopeNs value is recorded through Aliases here and raw further down under
            // subject11, so both forms appear on the model entry.
            var modelAttributes = new Collection<IKeyValueEntry>
            {
                new RegisterEntry(KeyOf.Invoke(ResolveOrdinal(subject07, EmbeddedData.ReadInt32(10544) != 0)), Aliases[RecordEnvelopeNs.Invoke(envelope)], EmbeddedData.ReadInt32(10548), "IDENTITY"),
                new RegisterEntry(KeyOf.Invoke(ResolveOrdinal(subject08, EmbeddedData.ReadInt32(10552) != 0)), RecordEnvelopeProgramId.Invoke(envelope), EmbeddedData.ReadInt32(10556), "IDENTITY"),
            };

            // RecordEnvelopeProtocol's result is written as text here. The same result later decides which
            // mapper turns each column's type string into a Primitive.
            modelAttributes.Add(new RegisterEntry(KeyOf.Invoke(ResolveOrdinal(subject09, EmbeddedData.ReadInt32(10560) != 0)), RecordEnvelopeProtocol.Invoke(envelope).ToString(), EmbeddedData.ReadInt32(10564), "IDENTITY"));

            // The key is read before maxDepth changes. maxDepth is a field, not a local, so each
            // call adds the embedded step again. With a step of 1 and a field starting at 0, the
            // first build writes 1 and the second writes 2.
            int depthKey = KeyOf.Invoke(ResolveOrdinal(subject10, EmbeddedData.ReadInt32(10568) != 0));
            maxDepth += EmbeddedData.ReadInt32(10580);
            modelAttributes.Add(new RegisterEntry(depthKey, $"{maxDepth}", EmbeddedData.ReadInt32(10584), "IDENTITY"));

            modelAttributes.Add(new RegisterEntry(KeyOf.Invoke(ResolveOrdinal(subject11, EmbeddedData.ReadInt32(10588) != 0)), RecordEnvelopeNs.Invoke(envelope), EmbeddedData.ReadInt32(10592), "IDENTITY"));
            // RecordEnvelopeFormal's value is written under subject12 and subject13 with identical text. It
            // is written a third time under subject14 with " Model" joined on by
            // TextJoiner.Format.
            modelAttributes.Add(new RegisterEntry(KeyOf.Invoke(ResolveOrdinal(subject12, EmbeddedData.ReadInt32(10596) != 0)), RecordEnvelopeFormal.Invoke(envelope), EmbeddedData.ReadInt32(10600), "IDENTITY"));
            modelAttributes.Add(new RegisterEntry(KeyOf.Invoke(ResolveOrdinal(subject13, EmbeddedData.ReadInt32(10604) != 0)), RecordEnvelopeFormal.Invoke(envelope), EmbeddedData.ReadInt32(10608), "IDENTITY"));
            modelAttributes.Add(new RegisterEntry(KeyOf.Invoke(ResolveOrdinal(subject14, EmbeddedData.ReadInt32(10612) != 0)), string.Concat(RecordEnvelopeFormal.Invoke(envelope), " Model"), EmbeddedData.ReadInt32(10616), "IDENTITY"));

            attributes = modelAttributes;
            RowChangeCellsSetter.Invoke(element, attributes);
            Operations.Add(element);

            // One entry per hook yielded for the envelope. Each records the hook's TagValue2LinearId8,
            // TagValue2Tag and TagValue2Value values, plus the envelope's RecordEnvelopeOrigin value,
            // which is the same for every hook.
            foreach (ITagValue2 hook in RecordEnvelopeModelTags.Invoke(envelope))
            {
                element = new Instance(
                    KeyValueEntryKey.Invoke(ResolveEntry(subject15, EmbeddedData.ReadInt32(10620) != 0)),
                    ((OperationType)(byte)EmbeddedData.ReadInt32(10624)).ToString(),
                    new Collection<IKeyValueEntry>(),
                    EmbeddedData.ReadInt32(10628),
                    "IDENTITY");

                attributes = new Collection<IKeyValueEntry>();
                attributes.Add(new RegisterEntry(KeyOf.Invoke(ResolveOrdinal(subject15, EmbeddedData.ReadInt32(10632) != 0)), TagValue2LinearId8.Invoke(hook), EmbeddedData.ReadInt32(10636), "IDENTITY"));
                attributes.Add(new RegisterEntry(KeyOf.Invoke(ResolveOrdinal(subject16, EmbeddedData.ReadInt32(10640) != 0)), RecordEnvelopeOrigin.Invoke(envelope), EmbeddedData.ReadInt32(10644), "IDENTITY"));
                attributes.Add(new RegisterEntry(KeyOf.Invoke(ResolveOrdinal(subject17, EmbeddedData.ReadInt32(10648) != 0)), TagValue2Tag.Invoke(hook), EmbeddedData.ReadInt32(10652), "IDENTITY"));
                attributes.Add(new RegisterEntry(KeyOf.Invoke(ResolveOrdinal(subject18, EmbeddedData.ReadInt32(10656) != 0)), TagValue2Value.Invoke(hook), EmbeddedData.ReadInt32(10660), "IDENTITY"));

                RowChangeCellsSetter.Invoke(element, attributes);
                Operations.Add(element);
            }

            // The ordinal entries for the entity pass are resolved once, before the loop. Every
            // entity and tag then reuses the same entry objects instead of calling EntryOf again
            // for each item.
            IOrdinalEntry entityEntry = ResolveOrdinal(subject19, EmbeddedData.ReadInt32(10664) != 0);
            IOrdinalEntry envelopeAliasEntry = ResolveOrdinal(subject20, EmbeddedData.ReadInt32(10668) != 0);
            IOrdinalEntry entityOrdinalEntry = ResolveOrdinal(subject21, EmbeddedData.ReadInt32(10672) != 0);
            IOrdinalEntry entityLockedEntry = ResolveOrdinal(subject22, EmbeddedData.ReadInt32(10676) != 0);
            IOrdinalEntry entityKindEntry = ResolveOrdinal(subject23, EmbeddedData.ReadInt32(10680) != 0);
            IOrdinalEntry entityKeyEntry = ResolveOrdinal(subject24, EmbeddedData.ReadInt32(10684) != 0);
            IOrdinalEntry entityNameEntry = ResolveOrdinal(subject25, EmbeddedData.ReadInt32(10688) != 0);
            IOrdinalEntry entityTypeEntry = ResolveOrdinal(subject26, EmbeddedData.ReadInt32(10692) != 0);
            IOrdinalEntry entityElementEntry = ResolveOrdinal(subject27, EmbeddedData.ReadInt32(10696) != 0);
            IOrdinalEntry entityTagEntry = ResolveOrdinal(subject28, EmbeddedData.ReadInt32(10700) != 0);
            IOrdinalEntry entityTagAliasEntry = ResolveOrdinal(subject29, EmbeddedData.ReadInt32(10704) != 0);
            IOrdinalEntry entityTagNameEntry = ResolveOrdinal(subject30, EmbeddedData.ReadInt32(10708) != 0);
            IOrdinalEntry entityTagValueEntry = ResolveOrdinal(subject31, EmbeddedData.ReadInt32(10712) != 0);
            // The running entity ordinal is seeded from embedded data. It advances once for each
            // entity that passes ModelEntityInclude, and entities rejected by ModelEntityInclude leave it
            // unchanged.
            int ordinal = EmbeddedData.ReadInt32(10716);

            // This is the first of four passes over the entity sequence, and RecordEnvelopeEntities is
            // invoked afresh for each pass. All four apply the same ModelEntityInclude test, so an entity
            // skipped here is also skipped in the column, attribute and association passes.
            foreach (IModelEntity entity in RecordEnvelopeEntities.Invoke(envelope))
            {
                if (ModelEntityInclude.Invoke(entity))
                {
                    // Cancellation is checked only here in this pass, before an entity's entry is
                    // built. An entity's entry and all of its tag entries are therefore either
                    // emitted together or not started.
                    cancellationToken.ThrowIfCancellationRequested();

                    // Entity, column, attribute, association and peer elements take their key from
                    // OrdinalEntryOrigin over a pre-resolved ordinal entry. The one-off and tag elements
                    // instead call KeyValueEntryKey over a fresh SlotOf.
                    element = new Instance(
                        OrdinalEntryOrigin.Invoke(entityEntry),
                        ((OperationType)(byte)EmbeddedData.ReadInt32(10720)).ToString(),
                        new Collection<IKeyValueEntry>(),
                        EmbeddedData.ReadInt32(10724),
                        "IDENTITY");

                    // Every occurrence of one embedded character in the entity name is replaced by
                    // another. String.Replace(char, char) returns an equal string when that
                    // character is absent. The raw name is still written under entityNameEntry,
                    // and this derived name goes under the type entry and, with " Element" joined
                    // on, under the element entry.
                    string entityName = ModelEntityFormal.Invoke(entity).Replace((char)EmbeddedData.ReadInt32(10728), (char)EmbeddedData.ReadInt32(10732));

                    var entityAttributes = new Collection<IKeyValueEntry>
                    {
                        new RegisterEntry(KeyOf.Invoke(entityEntry), Aliases[ModelEntityNs.Invoke(entity)], EmbeddedData.ReadInt32(10736), "IDENTITY"),
                        new RegisterEntry(KeyOf.Invoke(envelopeAliasEntry), Aliases[RecordEnvelopeNs.Invoke(envelope)], EmbeddedData.ReadInt32(10740), "IDENTITY"),
                    };

                    // The ordinal works as a post-increment: this entity records the value before
                    // the step is added. With a start of 0 and a step of 1, three accepted
                    // entities would record 0, 1 and 2.
                    int currentOrdinal = ordinal;
                    ordinal = currentOrdinal + EmbeddedData.ReadInt32(10752);
                    entityAttributes.Add(new RegisterEntry(KeyOf.Invoke(entityOrdinalEntry), $"{currentOrdinal}", EmbeddedData.ReadInt32(10756), "IDENTITY"));

                    // bool.ToString writes "True" or "False". The kind is cast to byte, so it is
                    // written as a number rather than as its member name.
                    entityAttributes.Add(new RegisterEntry(KeyOf.Invoke(entityLockedEntry), ModelEntityPartial.Invoke(entity).ToString(), EmbeddedData.ReadInt32(10760), "IDENTITY"));
                    entityAttributes.Add(new RegisterEntry(KeyOf.Invoke(entityKindEntry), ((byte)ModelEntityAffiliate.Invoke(entity)).ToString(), EmbeddedData.ReadInt32(10764), "IDENTITY"));
                    entityAttributes.Add(new RegisterEntry(KeyOf.Invoke(entityKeyEntry), ModelEntityNs.Invoke(entity), EmbeddedData.ReadInt32(10768), "IDENTITY"));
                    entityAttributes.Add(new RegisterEntry(KeyOf.Invoke(entityNameEntry), ModelEntityFormal.Invoke(entity), EmbeddedData.ReadInt32(10772), "IDENTITY"));
                    entityAttributes.Add(new RegisterEntry(KeyOf.Invoke(entityTypeEntry), entityName, EmbeddedData.ReadInt32(10776), "IDENTITY"));
                    entityAttributes.Add(new RegisterEntry(KeyOf.Invoke(entityElementEntry), string.Concat(entityName, " Element"), EmbeddedData.ReadInt32(10780), "IDENTITY"));

                    attributes = entityAttributes;
                    RowChangeCellsSetter.Invoke(element, attributes);
                    Operations.Add(element);

                    // An entity's tag entries follow its own entry directly in Operations. Each
                    // tag records its TagPairLinearId8, TagPairTag and TagPairValue values, plus the
                    // envelope's alias, which is repeated on every tag.
                    foreach (ITagPair tag in ModelEntityElementTags.Invoke(entity))
                    {
                        // The tag element's slot is built from subject28, the same subject whose
                        // entry became entityTagEntry. The element and its first attribute
                        // therefore share a subject.
                        element = new Instance(
                            KeyValueEntryKey.Invoke(ResolveEntry(subject28, EmbeddedData.ReadInt32(10784) != 0)),
                            ((OperationType)(byte)EmbeddedData.ReadInt32(10788)).ToString(),
                            new Collection<IKeyValueEntry>(),
                            EmbeddedData.ReadInt32(10792),
                            "IDENTITY");

                        attributes = new Collection<IKeyValueEntry>();
                        attributes.Add(new RegisterEntry(KeyOf.Invoke(entityTagEntry), TagPairLinearId8.Invoke(tag), EmbeddedData.ReadInt32(10796), "IDENTITY"));
                        attributes.Add(new RegisterEntry(KeyOf.Invoke(entityTagAliasEntry), Aliases[RecordEnvelopeNs.Invoke(envelope)], EmbeddedData.ReadInt32(10800), "IDENTITY"));
                        attributes.Add(new RegisterEntry(KeyOf.Invoke(entityTagNameEntry), TagPairTag.Invoke(tag), EmbeddedData.ReadInt32(10804), "IDENTITY"));
                        attributes.Add(new RegisterEntry(KeyOf.Invoke(entityTagValueEntry), TagPairValue.Invoke(tag), EmbeddedData.ReadInt32(10808), "IDENTITY"));

                        RowChangeCellsSetter.Invoke(element, attributes);
                        Operations.Add(element);
                    }
                }
            }

            // The entries for the column pass are resolved once and shared by every column of
            // every entity.
            IOrdinalEntry columnEntry = ResolveOrdinal(IdentitySubject, EmbeddedData.ReadInt32(10812) != 0);
            IOrdinalEntry friendlyEntry = ResolveOrdinal(FriendlySubject, EmbeddedData.ReadInt32(10816) != 0);
            IOrdinalEntry dictionaryEntry = ResolveOrdinal(DictionarySubject, EmbeddedData.ReadInt32(10820) != 0);
            IOrdinalEntry columnNameEntry = ResolveOrdinal(NameSubject, EmbeddedData.ReadInt32(10824) != 0);
            IOrdinalEntry parentEntry = ResolveOrdinal(ParentSubject, EmbeddedData.ReadInt32(10828) != 0);
            IOrdinalEntry childEntry = ResolveOrdinal(ChildSubject, EmbeddedData.ReadInt32(10832) != 0);
            IOrdinalEntry valueEntry = ResolveOrdinal(ValueSubject, EmbeddedData.ReadInt32(10836) != 0);
            IOrdinalEntry lengthEntry = ResolveOrdinal(LengthSubject, EmbeddedData.ReadInt32(10840) != 0);
            IOrdinalEntry offsetEntry = ResolveOrdinal(OffsetSubject, EmbeddedData.ReadInt32(10844) != 0);
            IOrdinalEntry flagEntry = ResolveOrdinal(FlagSubject, EmbeddedData.ReadInt32(10848) != 0);
            IOrdinalEntry extraEntry = ResolveOrdinal(ExtraSubject, EmbeddedData.ReadInt32(10852) != 0);

            // In the second pass, only columns whose IsOrigin returns true produce an entry. This
            // pass never checks the token, so once it starts it emits every origin column before
            // the next check in the attribute pass.
            foreach (IModelEntity entity in RecordEnvelopeEntities.Invoke(envelope))
            {
                if (ModelEntityInclude.Invoke(entity))
                {
                    foreach (IColumnDefinition column in ModelEntityAttributes.Invoke(entity))
                    {
                        if (column.IsOrigin())
                        {
                            // The column element's key comes from OrdinalEntryOrigin over columnEntry, the
                            // same entry whose KeyOf key carries the aliased column path on the
                            // first attribute.
                            element = new Instance(
                                OrdinalEntryOrigin.Invoke(columnEntry),
                                ((OperationType)(byte)EmbeddedData.ReadInt32(10856)).ToString(),
                                new Collection<IKeyValueEntry>(),
                                EmbeddedData.ReadInt32(10860),
                                "IDENTITY");

                            Primitive primitive;
                            // RecordEnvelopeProtocol is invoked twice for this test. If it differs from both
                            // embedded values, SqlTypeMapper maps the type string; if it equals
                            // either value, ParsePrimitive parses the same string instead.
                            if (RecordEnvelopeProtocol.Invoke(envelope) != EmbeddedData.ReadInt32(10864) && RecordEnvelopeProtocol.Invoke(envelope) != EmbeddedData.ReadInt32(10868))
                            {
                                primitive = SqlTypeMapper.MapSqlType(ColumnInfoSystemType.Invoke(ColumnDefinitionBaseData.Invoke(column)));
                            }
                            else
                            {
                                // Both branches read the same type string from the column's
                                // ColumnDefinitionBaseData object, so only the parser differs between the
                                // two cases.
                                primitive = ParsePrimitive(ColumnInfoSystemType.Invoke(ColumnDefinitionBaseData.Invoke(column)));
                            }

                            // The column path is run through Aliases for the first attribute. The
                            // attribute pass below looks up the same path the same way.
                            var columnAttributes = new Collection<IKeyValueEntry>
                            {
                                new RegisterEntry(KeyOf.Invoke(columnEntry), Aliases[ColumnDefinitionNs.Invoke(column)], EmbeddedData.ReadInt32(10872), "IDENTITY"),
                            };

                            // Values from the column's ColumnDefinitionStructure object are cast to byte
                            // and written as digits. The embedded value under columnNameEntry is
                            // the same for every column.
                            columnAttributes.Add(new RegisterEntry(KeyOf.Invoke(friendlyEntry), ((byte)ColumnSpecFusion.Invoke(ColumnDefinitionStructure.Invoke(column))).ToString(), EmbeddedData.ReadInt32(10876), "IDENTITY"));
                            columnAttributes.Add(new RegisterEntry(KeyOf.Invoke(dictionaryEntry), ((byte)ColumnSpecInterpret.Invoke(ColumnDefinitionStructure.Invoke(column))).ToString(), EmbeddedData.ReadInt32(10880), "IDENTITY"));
                            columnAttributes.Add(new RegisterEntry(KeyOf.Invoke(columnNameEntry), ((byte)EmbeddedData.ReadInt32(10884)).ToString(), EmbeddedData.ReadInt32(10888), "IDENTITY"));
                            columnAttributes.Add(new RegisterEntry(KeyOf.Invoke(parentEntry), ((byte)ColumnSpecRestriction.Invoke(ColumnDefinitionStructure.Invoke(column))).ToString(), EmbeddedData.ReadInt32(10892), "IDENTITY"));
                            columnAttributes.Add(new RegisterEntry(KeyOf.Invoke(childEntry), ((byte)ColumnSpecCardinality.Invoke(ColumnDefinitionStructure.Invoke(column))).ToString(), EmbeddedData.ReadInt32(10896), "IDENTITY"));
                            // A null, empty or whitespace-only type string is written as
                            // "Undefined". The primitive above was still computed from the
                            // original string, not from "Undefined".
                            columnAttributes.Add(new RegisterEntry(
                                KeyOf.Invoke(valueEntry),
                                string.IsNullOrWhiteSpace(ColumnInfoSystemType.Invoke(ColumnDefinitionBaseData.Invoke(column))) ? "Undefined" : ColumnInfoSystemType.Invoke(ColumnDefinitionBaseData.Invoke(column)),
                                EmbeddedData.ReadInt32(10900),
                                "IDENTITY"));
                            // The primitive is written as its byte value, so the digits depend on
                            // which of the two mappers the release test chose.
                            columnAttributes.Add(new RegisterEntry(KeyOf.Invoke(lengthEntry), ((byte)primitive).ToString(), EmbeddedData.ReadInt32(10904), "IDENTITY"));
                            columnAttributes.Add(new RegisterEntry(KeyOf.Invoke(offsetEntry), LengthHolder.Invoke(ColumnDefinitionBaseData.Invoke(column)).ToString(), EmbeddedData.ReadInt32(10908), "IDENTITY"));
                            columnAttributes.Add(new RegisterEntry(KeyOf.Invoke(flagEntry), ColumnInfoNumericScale.Invoke(ColumnDefinitionBaseData.Invoke(column)).ToString(), EmbeddedData.ReadInt32(10912), "IDENTITY"));
                            columnAttributes.Add(new RegisterEntry(KeyOf.Invoke(extraEntry), ColumnInfoNumericPrecision.Invoke(ColumnDefinitionBaseData.Invoke(column)).ToString(), EmbeddedData.ReadInt32(10916), "IDENTITY"));

                            attributes = columnAttributes;
                            RowChangeCellsSetter.Invoke(element, attributes);
                            Operations.Add(element);
                        }
                    }
                }
            }

            // The entries for the attribute pass are resolved once, before any entity is visited.
            IOrdinalEntry attributeEntry = ResolveOrdinal(subject63, EmbeddedData.ReadInt32(10920) != 0);
            IOrdinalEntry attributeOwnerEntry = ResolveOrdinal(subject64, EmbeddedData.ReadInt32(10924) != 0);
            IOrdinalEntry attributeOrdinalEntry = ResolveOrdinal(subject65, EmbeddedData.ReadInt32(10928) != 0);
            IOrdinalEntry attributeModeEntry = ResolveOrdinal(subject66, EmbeddedData.ReadInt32(10932) != 0);
            IOrdinalEntry attributeChecksumEntry = ResolveOrdinal(subject67, EmbeddedData.ReadInt32(10936) != 0);
            IOrdinalEntry attributePathEntry = ResolveOrdinal(subject68, EmbeddedData.ReadInt32(10940) != 0);
            IOrdinalEntry attributeStoreEntry = ResolveOrdinal(subject69, EmbeddedData.ReadInt32(10944) != 0);
            IOrdinalEntry attributeNameEntry = ResolveOrdinal(subject70, EmbeddedData.ReadInt32(10948) != 0);
            IOrdinalEntry attributeTypeEntry = ResolveOrdinal(subject71, EmbeddedData.ReadInt32(10952) != 0);
            IOrdinalEntry attributeTagEntry = ResolveOrdinal(subject72, EmbeddedData.ReadInt32(10956) != 0);
            IOrdinalEntry attributeTagAliasEntry = ResolveOrdinal(subject73, EmbeddedData.ReadInt32(10960) != 0);
            IOrdinalEntry attributeTagNameEntry = ResolveOrdinal(subject74, EmbeddedData.ReadInt32(10964) != 0);
            IOrdinalEntry attributeTagValueEntry = ResolveOrdinal(subject75, EmbeddedData.ReadInt32(10968) != 0);

            // The third pass walks the same accepted entities and origin columns as the column
            // pass. Each origin column therefore has one column entry above and one attribute
            // entry here, followed by its tags.
            foreach (IModelEntity entity in RecordEnvelopeEntities.Invoke(envelope))
            {
                if (ModelEntityInclude.Invoke(entity))
                {
                    // The ordinal is reset for each accepted entity. Attribute ordinals therefore
                    // restart per entity instead of continuing from the entity ordinals, which
                    // used the same variable.
                    ordinal = EmbeddedData.ReadInt32(10972);

                    foreach (IColumnDefinition column in ModelEntityAttributes.Invoke(entity))
                    {
                        if (column.IsOrigin())
                        {
                            // Checked once per origin column, before its attribute entry and tags.
                            // A cancel therefore stops between columns, never between a column and
                            // its tags.
                            cancellationToken.ThrowIfCancellationRequested();

                            // The same kind of character replacement as for entity names, applied
                            // to the column path with its own pair of embedded characters. The raw
                            // path is still written under attributePathEntry.
                            string attributeName = ColumnDefinitionNs.Invoke(column).Replace((char)EmbeddedData.ReadInt32(10976), (char)EmbeddedData.ReadInt32(10980));

                            element = new Instance(
                                OrdinalEntryOrigin.Invoke(attributeEntry),
                                ((OperationType)(byte)EmbeddedData.ReadInt32(10984)).ToString(),
                                new Collection<IKeyValueEntry>(),
                                EmbeddedData.ReadInt32(10988),
                                "IDENTITY");

                            // The owner attribute runs the entity's ModelEntityNs value
                            // through Aliases, the same lookup the entity pass used on the
                            // entity's own entry.
                            var attributeAttributes = new Collection<IKeyValueEntry>
                            {
                                new RegisterEntry(KeyOf.Invoke(attributeEntry), Aliases[ColumnDefinitionNs.Invoke(column)], EmbeddedData.ReadInt32(10992), "IDENTITY"),
                                new RegisterEntry(KeyOf.Invoke(attributeOwnerEntry), Aliases[ModelEntityNs.Invoke(entity)], EmbeddedData.ReadInt32(10996), "IDENTITY"),
                            };

                            // Unlike the entity ordinal, this works as a pre-increment: the step
                            // is added before the value is written. With a reset value of 0 and a
                            // step of 1, an entity's attribute columns would get 1, 2 and 3.
                            int ordinalKey = KeyOf.Invoke(attributeOrdinalEntry);
                            ordinal += EmbeddedData.ReadInt32(11008);
                            attributeAttributes.Add(new RegisterEntry(ordinalKey, $"{ordinal}", EmbeddedData.ReadInt32(11012), "IDENTITY"));

                            // The mode is the same embedded byte for every attribute.
                            // ColumnDefinitionCollective's result for the column is cast to byte and written as
                            // digits.
                            attributeAttributes.Add(new RegisterEntry(KeyOf.Invoke(attributeModeEntry), ((byte)EmbeddedData.ReadInt32(11016)).ToString(), EmbeddedData.ReadInt32(11020), "IDENTITY"));
                            attributeAttributes.Add(new RegisterEntry(KeyOf.Invoke(attributeChecksumEntry), ((byte)ColumnDefinitionCollective.Invoke(column)).ToString(), EmbeddedData.ReadInt32(11024), "IDENTITY"));
                            attributeAttributes.Add(new RegisterEntry(KeyOf.Invoke(attributePathEntry), ColumnDefinitionNs.Invoke(column), EmbeddedData.ReadInt32(11028), "IDENTITY"));
                            attributeAttributes.Add(new RegisterEntry(KeyOf.Invoke(attributeStoreEntry), ColumnDefinitionFormal.Invoke(column), EmbeddedData.ReadInt32(11032), "IDENTITY"));
                            attributeAttributes.Add(new RegisterEntry(KeyOf.Invoke(attributeNameEntry), attributeName, EmbeddedData.ReadInt32(11036), "IDENTITY"));
                            attributeAttributes.Add(new RegisterEntry(KeyOf.Invoke(attributeTypeEntry), string.Concat(attributeName, " Attribute"), EmbeddedData.ReadInt32(11040), "IDENTITY"));

                            attributes = attributeAttributes;
                            RowChangeCellsSetter.Invoke(element, attributes);
                            Operations.Add(element);

                            // The column's tag entries follow its attribute entry. Each records
                            // the tag's TaggedValueLinearId8, TaggedValueTag and TagHolder values, plus
                            // the column path run through Aliases.
                            foreach (ITaggedValue tagged in ColumnDefinitionAttributeTags.Invoke(column))
                            {
                                element = new Instance(
                                    KeyValueEntryKey.Invoke(ResolveEntry(subject72, EmbeddedData.ReadInt32(11044) != 0)),
                                    ((OperationType)(byte)EmbeddedData.ReadInt32(11048)).ToString(),
                                    new Collection<IKeyValueEntry>(),
                                    EmbeddedData.ReadInt32(11052),
                                    "IDENTITY");

                                attributes = new Collection<IKeyValueEntry>();
                                attributes.Add(new RegisterEntry(KeyOf.Invoke(attributeTagEntry), TaggedValueLinearId8.Invoke(tagged), EmbeddedData.ReadInt32(11056), "IDENTITY"));
                                attributes.Add(new RegisterEntry(KeyOf.Invoke(attributeTagAliasEntry), Aliases[ColumnDefinitionNs.Invoke(column)], EmbeddedData.ReadInt32(11060), "IDENTITY"));
                                attributes.Add(new RegisterEntry(KeyOf.Invoke(attributeTagNameEntry), TaggedValueTag.Invoke(tagged), EmbeddedData.ReadInt32(11064), "IDENTITY"));
                                attributes.Add(new RegisterEntry(KeyOf.Invoke(attributeTagValueEntry), TagHolder.Invoke(tagged), EmbeddedData.ReadInt32(11068), "IDENTITY"));

                                RowChangeCellsSetter.Invoke(element, attributes);
                                Operations.Add(element);
                            }
                        }
                    }
                }
            }

            // The association, tag and peer entries are resolved once for the whole fourth pass,
            // and the association and navigation entries share the same keys.
            IOrdinalEntry associationEntry = ResolveOrdinal(subject32, EmbeddedData.ReadInt32(11072) != 0);
            IOrdinalEntry associationTargetEntry = ResolveOrdinal(subject33, EmbeddedData.ReadInt32(11076) != 0);
            IOrdinalEntry associationLinkEntry = ResolveOrdinal(subject34, EmbeddedData.ReadInt32(11080) != 0);
            IOrdinalEntry associationSourceEntry = ResolveOrdinal(subject35, EmbeddedData.ReadInt32(11084) != 0);
            IOrdinalEntry associationInverseEntry = ResolveOrdinal(subject36, EmbeddedData.ReadInt32(11088) != 0);
            IOrdinalEntry associationKindEntry = ResolveOrdinal(subject37, EmbeddedData.ReadInt32(11092) != 0);
            IOrdinalEntry associationMultiplicityEntry = ResolveOrdinal(subject38, EmbeddedData.ReadInt32(11096) != 0);
            IOrdinalEntry associationNameEntry = ResolveOrdinal(subject39, EmbeddedData.ReadInt32(11100) != 0);
            IOrdinalEntry associationPathEntry = ResolveOrdinal(subject40, EmbeddedData.ReadInt32(11104) != 0);
            IOrdinalEntry associationCollectionEntry = ResolveOrdinal(subject41, EmbeddedData.ReadInt32(11108) != 0);
            IOrdinalEntry associationTagEntry = ResolveOrdinal(subject42, EmbeddedData.ReadInt32(11112) != 0);
            IOrdinalEntry associationTagAliasEntry = ResolveOrdinal(subject43, EmbeddedData.ReadInt32(11116) != 0);
            IOrdinalEntry associationTagNameEntry = ResolveOrdinal(subject44, EmbeddedData.ReadInt32(11120) != 0);
            IOrdinalEntry associationTagValueEntry = ResolveOrdinal(subject45, EmbeddedData.ReadInt32(11124) != 0);
            IOrdinalEntry peerEntry = ResolveOrdinal(subject46, EmbeddedData.ReadInt32(11128) != 0);
            IOrdinalEntry peerOwnerEntry = ResolveOrdinal(subject47, EmbeddedData.ReadInt32(11132) != 0);
            IOrdinalEntry peerFormatEntry = ResolveOrdinal(subject48, EmbeddedData.ReadInt32(11136) != 0);
            IOrdinalEntry peerBufferEntry = ResolveOrdinal(subject49, EmbeddedData.ReadInt32(11140) != 0);

            foreach (IModelEntity entity in RecordEnvelopeEntities.Invoke(envelope))
            {
                if (ModelEntityInclude.Invoke(entity))
                {
                    // Only associations whose IsLocked returns true are considered. Cancellation
                    // is checked once for each of them, before any of its entries is emitted.
                    foreach (IAssociationRecord association in ModelEntityAssociates.Invoke(entity))
                    {
                        if (association.IsLocked())
                        {
                            cancellationToken.ThrowIfCancellationRequested();

                            // The described flag is reset from embedded data for each association,
                            // and the description is emitted inside the peer loop. An association
                            // that yields no peers therefore emits no description, no navigation,
                            // no tags and no peer entries.
                            bool described = (byte)EmbeddedData.ReadInt32(11144) != 0;

                            foreach (IPeerInfo peer in AssociationRecordAssociations.Invoke(association))
                            {
                                // This block runs for a peer while described is false. At its end,
                                // described is set from embedded data, and that value decides
                                // whether later peers of the same association repeat the block.
                                if (!described)
                                {
                                    element = new Instance(
                                        OrdinalEntryOrigin.Invoke(associationEntry),
                                        ((OperationType)(byte)EmbeddedData.ReadInt32(11148)).ToString(),
                                        new Collection<IKeyValueEntry>(),
                                        EmbeddedData.ReadInt32(11152),
                                        "IDENTITY");

                                    // The association entry takes its target from AssociationRecordHost and
                                    // its source from AssociationRecordDonor. The navigation entry
                                    // below writes them the other way round.
                                    var associationAttributes = new Collection<IKeyValueEntry>
                                    {
                                        new RegisterEntry(KeyOf.Invoke(associationEntry), Aliases[AssociationRecordInversionId.Invoke(association)], EmbeddedData.ReadInt32(11156), "IDENTITY"),
                                        new RegisterEntry(KeyOf.Invoke(associationTargetEntry), AssociationRecordHost.Invoke(association), EmbeddedData.ReadInt32(11160), "IDENTITY"),
                                        new RegisterEntry(KeyOf.Invoke(associationLinkEntry), AssociationRecordProgramId.Invoke(association), EmbeddedData.ReadInt32(11164), "IDENTITY"),
                                        new RegisterEntry(KeyOf.Invoke(associationSourceEntry), AssociationRecordDonor.Invoke(association), EmbeddedData.ReadInt32(11168), "IDENTITY"),
                                        new RegisterEntry(KeyOf.Invoke(associationInverseEntry), AssociationRecordRevisionId.Invoke(association), EmbeddedData.ReadInt32(11172), "IDENTITY"),
                                    };

                                    // Kind and multiplicity are written as byte digits.
                                    // Multiplicity passes through int and then byte, so only its
                                    // low eight bits appear in the text.
                                    associationAttributes.Add(new RegisterEntry(KeyOf.Invoke(associationKindEntry), ((byte)AssociationRecordCardinality.Invoke(association)).ToString(), EmbeddedData.ReadInt32(11176), "IDENTITY"));
                                    associationAttributes.Add(new RegisterEntry(KeyOf.Invoke(associationMultiplicityEntry), ((byte)(int)AssociationRecordAggLock.Invoke(association)).ToString(), EmbeddedData.ReadInt32(11180), "IDENTITY"));
                                    associationAttributes.Add(new RegisterEntry(KeyOf.Invoke(associationNameEntry), AssociationRecordInversionId.Invoke(association), EmbeddedData.ReadInt32(11184), "IDENTITY"));

                                    attributes = associationAttributes;
                                    RowChangeCellsSetter.Invoke(element, attributes);
                                    Operations.Add(element);

                                    // The collection name is the target's ModelEntityFormal name,
                                    // used unchanged when the association's kind byte equals an
                                    // embedded value and otherwise pluralized with Humanizer, as
                                    // "Order" becomes "Orders". Pluralize's bool says whether the
                                    // input is known to be singular. When it is false, Humanizer
                                    // leaves a word it already treats as plural unchanged.
                                    string targetName = ModelEntityFormal.Invoke(AssociationRecordHostEntity.Invoke(association));
                                    string collectionName = (byte)AssociationRecordCardinality.Invoke(association) == EmbeddedData.ReadInt32(11188)
                                        ? targetName
                                        : targetName.Pluralize(EmbeddedData.ReadInt32(11192) != 0);

                                    // The navigation element uses the same OrdinalEntryOrigin key as the
                                    // association element just added, so the two differ only in
                                    // their operation name, their embedded integer and their
                                    // attributes.
                                    element = new Instance(
                                        OrdinalEntryOrigin.Invoke(associationEntry),
                                        ((OperationType)(byte)EmbeddedData.ReadInt32(11196)).ToString(),
                                        new Collection<IKeyValueEntry>(),
                                        EmbeddedData.ReadInt32(11200),
                                        "IDENTITY");

                                    var navigationAttributes = new Collection<IKeyValueEntry>
                                    {
                                        new RegisterEntry(KeyOf.Invoke(associationEntry), AssociationRecordInversionId.Invoke(association), EmbeddedData.ReadInt32(11204), "IDENTITY"),
                                        new RegisterEntry(KeyOf.Invoke(associationTargetEntry), AssociationRecordDonor.Invoke(association), EmbeddedData.ReadInt32(11208), "IDENTITY"),
                                        new RegisterEntry(KeyOf.Invoke(associationLinkEntry), AssociationRecordProgramId.Invoke(association), EmbeddedData.ReadInt32(11212), "IDENTITY"),
                                        new RegisterEntry(KeyOf.Invoke(associationSourceEntry), AssociationRecordHost.Invoke(association), EmbeddedData.ReadInt32(11216), "IDENTITY"),
                                    };

                                    // The navigation kind is not copied from the association. It
                                    // is one of two embedded byte values, picked by whether the
                                    // association's kind byte differs from another embedded value.
                                    int kindKey = KeyOf.Invoke(associationKindEntry);
                                    string kind = (byte)AssociationRecordCardinality.Invoke(association) != EmbeddedData.ReadInt32(11220)
                                        ? ((byte)EmbeddedData.ReadInt32(11224)).ToString()
                                        : ((byte)EmbeddedData.ReadInt32(11228)).ToString();
                                    navigationAttributes.Add(new RegisterEntry(kindKey, kind, EmbeddedData.ReadInt32(11232), "IDENTITY"));

                                    navigationAttributes.Add(new RegisterEntry(KeyOf.Invoke(associationMultiplicityEntry), ((byte)(int)AssociationRecordAggLock.Invoke(association)).ToString(), EmbeddedData.ReadInt32(11236), "IDENTITY"));
                                    // The navigation name comes from AssociationRecordLinearId8, where
                                    // the association entry used AssociationRecordInversionId. The path passes
                                    // AssociationRecordDonorEntity's formal key, a "." and the collection name
                                    // to MessageFormatter.Format.
                                    navigationAttributes.Add(new RegisterEntry(KeyOf.Invoke(associationNameEntry), AssociationRecordLinearId8.Invoke(association), EmbeddedData.ReadInt32(11240), "IDENTITY"));
                                    navigationAttributes.Add(new RegisterEntry(KeyOf.Invoke(associationPathEntry), string.Concat(AssociationRecordDonorEntity.Invoke(association).GetFormalKey(), ".", collectionName), EmbeddedData.ReadInt32(11244), "IDENTITY"));
                                    navigationAttributes.Add(new RegisterEntry(KeyOf.Invoke(associationCollectionEntry), collectionName, EmbeddedData.ReadInt32(11248), "IDENTITY"));

                                    attributes = navigationAttributes;
                                    RowChangeCellsSetter.Invoke(element, attributes);
                                    Operations.Add(element);

                                    // Tags are read from the association, not from the peer. They
                                    // are emitted each time the description block runs, right
                                    // after the navigation entry.
                                    foreach (ITagValue tag in AssociationRecordAssociateTags.Invoke(association))
                                    {
                                        element = new Instance(
                                            KeyValueEntryKey.Invoke(ResolveEntry(subject42, EmbeddedData.ReadInt32(11252) != 0)),
                                            ((OperationType)(byte)EmbeddedData.ReadInt32(11256)).ToString(),
                                            new Collection<IKeyValueEntry>(),
                                            EmbeddedData.ReadInt32(11260),
                                            "IDENTITY");

                                        // Each tag gets a new collection, so its attributes are never
                                        // shared with the navigation entry or earlier tags.
                                        attributes = new Collection<IKeyValueEntry>();
                                        attributes.Add(new RegisterEntry(KeyOf.Invoke(associationTagEntry), TagValueLinearId8.Invoke(tag), EmbeddedData.ReadInt32(11264), "IDENTITY"));
                                        attributes.Add(new RegisterEntry(KeyOf.Invoke(associationTagAliasEntry), Aliases[AssociationRecordInversionId.Invoke(association)], EmbeddedData.ReadInt32(11268), "IDENTITY"));
                                        attributes.Add(new RegisterEntry(KeyOf.Invoke(associationTagNameEntry), TagValueTag.Invoke(tag), EmbeddedData.ReadInt32(11272), "IDENTITY"));
                                        attributes.Add(new RegisterEntry(KeyOf.Invoke(associationTagValueEntry), TagValueValue.Invoke(tag), EmbeddedData.ReadInt32(11276), "IDENTITY"));

                                        RowChangeCellsSetter.Invoke(element, attributes);
                                        Operations.Add(element);
                                    }

                                    described = (byte)EmbeddedData.ReadInt32(11280) != 0;
                                }

                                // Each peer gets two entries. This first one is keyed by the
                                // identity ResolveIdentity derives from the peer's PeerInfoLinearId8
                                // value and is owned by the AssociationRecordLinearId8 name.
                                element = new Instance(
                                    OrdinalEntryOrigin.Invoke(peerEntry),
                                    ((OperationType)(byte)EmbeddedData.ReadInt32(11284)).ToString(),
                                    new Collection<IKeyValueEntry>(),
                                    EmbeddedData.ReadInt32(11288),
                                    "IDENTITY");

                                // A new collection is built for every peer entry, so peer
                                // attributes are never shared with the association, navigation or
                                // tag entries.
                                attributes = new Collection<IKeyValueEntry>
                                {
                                    new RegisterEntry(KeyOf.Invoke(peerEntry), ResolveIdentity(PeerInfoLinearId8.Invoke(peer)), EmbeddedData.ReadInt32(11292), "IDENTITY"),
                                    new RegisterEntry(KeyOf.Invoke(peerOwnerEntry), AssociationRecordLinearId8.Invoke(association), EmbeddedData.ReadInt32(11296), "IDENTITY"),
                                    new RegisterEntry(KeyOf.Invoke(peerFormatEntry), PeerInfoHost.Invoke(peer), EmbeddedData.ReadInt32(11300), "IDENTITY"),
                                    new RegisterEntry(KeyOf.Invoke(peerBufferEntry), PeerInfoDonor.Invoke(peer), EmbeddedData.ReadInt32(11304), "IDENTITY"),
                                };

                                RowChangeCellsSetter.Invoke(element, attributes);
                                Operations.Add(element);

                                // The second peer entry mirrors the first. Its format and buffer
                                // values are swapped and its owner is the AssociationRecordInversionId name
                                // instead of the AssociationRecordLinearId8 name.
                                element = new Instance(
                                    OrdinalEntryOrigin.Invoke(peerEntry),
                                    ((OperationType)(byte)EmbeddedData.ReadInt32(11308)).ToString(),
                                    new Collection<IKeyValueEntry>(),
                                    EmbeddedData.ReadInt32(11312),
                                    "IDENTITY");

                                attributes = new Collection<IKeyValueEntry>
                                {
                                    new RegisterEntry(KeyOf.Invoke(peerEntry), IdFormatter.Format(ShortId.CreateRandom()), EmbeddedData.ReadInt32(11316), "IDENTITY"),
                                    new RegisterEntry(KeyOf.Invoke(peerOwnerEntry), AssociationRecordInversionId.Invoke(association), EmbeddedData.ReadInt32(11320), "IDENTITY"),
                                    new RegisterEntry(KeyOf.Invoke(peerFormatEntry), PeerInfoDonor.Invoke(peer), EmbeddedData.ReadInt32(11324), "IDENTITY"),
                                    new RegisterEntry(KeyOf.Invoke(peerBufferEntry), PeerInfoHost.Invoke(peer), EmbeddedData.ReadInt32(11328), "IDENTITY"),
                                };

                                RowChangeCellsSetter.Invoke(element, attributes);
                                Operations.Add(element);
                            }
                        }
                    }
                }
            }
        }
    }
}
