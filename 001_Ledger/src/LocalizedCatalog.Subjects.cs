/*
 * Builds the fixed set of schema field descriptors once, when the type is first used. A static
 * constructor calls a local helper for each dotted key. The helper pairs the key with a category
 * resolved from "DISCOVER", two values from ShortId.CreateRandom, and a flag and a number read
 * from consecutive embedded-data slots. The results are stored in static fields of this partial
 * class, some numbered and some named, for the rest of LocalizedCatalog to read. Nothing here is
 * looked up or sorted, so the order of the assignments only matters for which embedded offset each
 * key reads.
 */
namespace Ledger
{
    public sealed partial class LocalizedCatalog : IElementRegistry
    {
        /// <summary>
        /// Runs once, before the first access to any static member of LocalizedCatalog. If a Define
        /// call throws, the runtime raises a TypeInitializationException and the type stays
        /// unusable for the rest of the process.
        /// </summary>
        static LocalizedCatalog()
        {
            // Keeps the category and identifier calls in one place so every entry is built the
            // same way. It captures nothing, so its result depends only on its two arguments and
            // the static services it calls.
            static Subject Define(string key, int offset)
            {
                // Each entry uses an 8-byte record: the Int32 at offset becomes the flag, which is
                // true for any nonzero value, and the Int32 at offset + 4 becomes the number. For
                // example, offset 11336 reads the flag at 11336 and the number at 11340. Resolve
                // is called again on every Define call rather than once for the whole constructor.
                return new Subject(IdentityFactory.Resolve("DISCOVER"), BelteRia.Identity.ShortId.CreateRandom(), key, BelteRia.Identity.ShortId.CreateRandom(), EmbeddedData.ReadInt32(offset) != 0, EmbeddedData.ReadInt32(offset + 4));
            }

            // Offsets rise by 8 from 11336, so the records sit back to back. Inserting a key
            // between two lines means shifting every later offset and the embedded data together;
            // otherwise entries read their neighbour's record.
            subject01 = Define("LinearDb.MetaBase.Program.LinearId8", 11336);
            subject02 = Define("LinearDb.MetaBase.Program.Alias", 11344);
            subject03 = Define("LinearDb.MetaBase.ProgramTag.LinearId8", 11352);
            subject04 = Define("LinearDb.MetaBase.ProgramTag.ProgramId", 11360);
            subject05 = Define("LinearDb.MetaBase.ProgramTag.Tag", 11368);
            subject06 = Define("LinearDb.MetaBase.ProgramTag.Value", 11376);
            subject07 = Define("LinearDb.MetaBase.Model.LinearId8", 11384);
            subject08 = Define("LinearDb.MetaBase.Model.ProgramId", 11392);
            subject09 = Define("LinearDb.MetaBase.Model.Protocol", 11400);
            subject10 = Define("LinearDb.MetaBase.Model.Ordinal", 11408);
            subject11 = Define("LinearDb.MetaBase.Model.Namespace", 11416);
            subject12 = Define("LinearDb.MetaBase.Model.Formal", 11424);
            subject13 = Define("LinearDb.MetaBase.Model.Friendly", 11432);
            subject14 = Define("LinearDb.MetaBase.Model.Dictionary", 11440);
            subject15 = Define("LinearDb.MetaBase.ModelTag.LinearId8", 11448);
            subject16 = Define("LinearDb.MetaBase.ModelTag.ModelId", 11456);
            subject17 = Define("LinearDb.MetaBase.ModelTag.Tag", 11464);
            subject18 = Define("LinearDb.MetaBase.ModelTag.Value", 11472);
            subject19 = Define("LinearDb.MetaBase.Element.LinearId8", 11480);
            subject20 = Define("LinearDb.MetaBase.Element.ModelId", 11488);
            subject21 = Define("LinearDb.MetaBase.Element.Ordinal", 11496);
            subject22 = Define("LinearDb.MetaBase.Element.Partial", 11504);
            subject23 = Define("LinearDb.MetaBase.Element.Affiliate", 11512);
            subject24 = Define("LinearDb.MetaBase.Element.Namespace", 11520);
            subject25 = Define("LinearDb.MetaBase.Element.Formal", 11528);
            subject26 = Define("LinearDb.MetaBase.Element.Friendly", 11536);
            subject27 = Define("LinearDb.MetaBase.Element.Dictionary", 11544);
            subject28 = Define("LinearDb.MetaBase.ElementTag.LinearId8", 11552);
            subject29 = Define("LinearDb.MetaBase.ElementTag.ElementId", 11560);
            subject30 = Define("LinearDb.MetaBase.ElementTag.Tag", 11568);
            subject31 = Define("LinearDb.MetaBase.ElementTag.Value", 11576);
            subject32 = Define("LinearDb.MetaBase.Associate.LinearId8", 11584);
            subject33 = Define("LinearDb.MetaBase.Associate.ElementId", 11592);
            subject34 = Define("LinearDb.MetaBase.Associate.ProgramId", 11600);
            subject35 = Define("LinearDb.MetaBase.Associate.Donor", 11608);
            subject36 = Define("LinearDb.MetaBase.Associate.RevisionId", 11616);
            subject37 = Define("LinearDb.MetaBase.Associate.Cardinality", 11624);
            subject38 = Define("LinearDb.MetaBase.Associate.AggLock", 11632);
            subject39 = Define("LinearDb.MetaBase.Associate.Inverse", 11640);
            subject40 = Define("LinearDb.MetaBase.Associate.Namespace", 11648);
            subject41 = Define("LinearDb.MetaBase.Associate.Formal", 11656);
            subject42 = Define("LinearDb.MetaBase.AssociateTag.LinearId8", 11664);
            subject43 = Define("LinearDb.MetaBase.AssociateTag.AssociateId", 11672);
            subject44 = Define("LinearDb.MetaBase.AssociateTag.Tag", 11680);
            subject45 = Define("LinearDb.MetaBase.AssociateTag.Value", 11688);
            subject46 = Define("LinearDb.MetaBase.Association.LinearId8", 11696);
            subject47 = Define("LinearDb.MetaBase.Association.AssociateId", 11704);
            subject48 = Define("LinearDb.MetaBase.Association.Host", 11712);
            subject49 = Define("LinearDb.MetaBase.Association.Donor", 11720);
            // The Attribute entries are stored in named static fields rather than numbered ones.
            // Callers reach each entry through its field, and the Subject carries the key string
            // passed on that line.
            IdentitySubject = Define("LinearDb.MetaBase.Attribute.LinearId8", 11728);
            KeySubject = Define("LinearDb.MetaBase.Attribute.ProgramId", 11736);
            FormalSubject = Define("LinearDb.MetaBase.Attribute.ElementId", 11744);
            FriendlySubject = Define("LinearDb.MetaBase.Attribute.Fusion", 11752);
            DictionarySubject = Define("LinearDb.MetaBase.Attribute.Interpret", 11760);
            NameSubject = Define("LinearDb.MetaBase.Attribute.Policy", 11768);
            ParentSubject = Define("LinearDb.MetaBase.Attribute.Restriction", 11776);
            ChildSubject = Define("LinearDb.MetaBase.Attribute.Cardinality", 11784);
            ValueSubject = Define("LinearDb.MetaBase.Attribute.NativeType", 11792);
            LengthSubject = Define("LinearDb.MetaBase.Attribute.Primitive", 11800);
            OffsetSubject = Define("LinearDb.MetaBase.Attribute.MaximumLength", 11808);
            FlagSubject = Define("LinearDb.MetaBase.Attribute.NumericScale", 11816);
            ExtraSubject = Define("LinearDb.MetaBase.Attribute.NumericPrecision", 11824);
            // Numbering resumes at 63 because the thirteen named Attribute fields take positions
            // 50 to 62 of the sequence.
            subject63 = Define("LinearDb.MetaBase.ElementAttribute.LinearId8", 11832);
            subject64 = Define("LinearDb.MetaBase.ElementAttribute.ElementId", 11840);
            subject65 = Define("LinearDb.MetaBase.ElementAttribute.Ordinal", 11848);
            subject66 = Define("LinearDb.MetaBase.ElementAttribute.Scope", 11856);
            subject67 = Define("LinearDb.MetaBase.ElementAttribute.Collective", 11864);
            subject68 = Define("LinearDb.MetaBase.ElementAttribute.Namespace", 11872);
            subject69 = Define("LinearDb.MetaBase.ElementAttribute.Formal", 11880);
            subject70 = Define("LinearDb.MetaBase.ElementAttribute.Friendly", 11888);
            subject71 = Define("LinearDb.MetaBase.ElementAttribute.Dictionary", 11896);
            subject72 = Define("LinearDb.MetaBase.AttributeTag.LinearId8", 11904);
            subject73 = Define("LinearDb.MetaBase.AttributeTag.Attributed", 11912);
            subject74 = Define("LinearDb.MetaBase.AttributeTag.Tag", 11920);
            // This is the last record, with the flag at 11928 and the number at 11932, so the
            // constructor reads embedded data through byte 11935.
            subject75 = Define("LinearDb.MetaBase.AttributeTag.Value", 11928);
        }
    }
}
