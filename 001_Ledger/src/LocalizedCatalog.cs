/*
 * Keeps, for one culture, a registry of message texts, subjects, key-value entries, ordinal
 * entries and row changes, together with four comparers built from that culture. The constructor
 * is the only place the comparers and the fallback flag can be set, because those fields are
 * readonly, so a catalog stays bound to the culture it was created with. Message texts, subjects
 * and the initialization flag are static and therefore shared by every instance whatever its
 * culture. The lists and the alias map belong to each instance and start empty.
 */
namespace Ledger
{
    public sealed partial class LocalizedCatalog : IElementRegistry
    {
        /// <summary>
        /// Readonly, so its value is fixed by the constructor argument, which defaults to false
        /// when a caller omits it.
        /// </summary>
        private readonly bool allowFallback;
        /// <summary>
        /// These five counters are mutable per-instance values that all start at zero; the explicit
        /// initializers only restate the default for int.
        /// </summary>
        private int pageSize = 0;
        private int retryCount = 0;
        private int maxDepth = 0;
        private int timeoutSeconds = 0;
        private int batchSize = 0;
        /// <summary>
        /// Go by the type rather than the field name: this holds a CultureTextOrderComparer. Like
        /// the other three comparers it is readonly and built from the constructor's culture, so
        /// all four always use the same culture for the lifetime of the catalog.
        /// </summary>
        private readonly CultureTextOrderComparer dateFormatter;
        /// <summary>
        /// Holds a CultureSymbolComparerAlt, whatever the field name suggests, and is created from
        /// the same CultureInfo as its three siblings.
        /// </summary>
        private readonly CultureSymbolComparerAlt numberFormatter;
        /// <summary>
        /// Holds a CultureTextComparer; being readonly, it cannot be swapped for another culture
        /// later, so a different culture needs a new catalog.
        /// </summary>
        private readonly CultureTextComparer messageFormatter;
        /// <summary>
        /// Holds a CultureSymbolComparer, created last-but-one in the constructor from the same
        /// culture as the other comparers.
        /// </summary>
        private readonly CultureSymbolComparer collator;
        /// <summary>
        /// The messageText fields are static and not readonly. A value written through any catalog
        /// is seen by every other catalog, including ones built for another culture. Each one is
        /// null until something assigns it.
        /// </summary>
        private static string messageText01;
        private static string messageText02;
        private static string messageText03;
        private static string messageText04;
        private static string messageText05;
        private static string messageText06;
        private static string messageText07;
        private static string messageText08;
        private static string messageText09;
        private static string messageText10;
        private static string messageText11;
        private static string messageText12;
        private static string messageText13;
        private static string messageText14;
        private static string messageText15;
        private static string messageText16;
        private static string messageText17;
        private static string messageText18;
        private static string messageText19;
        private static string messageText20;
        private static string messageText21;
        private static string messageText22;
        private static string messageText23;
        private static string messageText24;
        private static string messageText25;
        private static string messageText26;
        private static string messageText27;
        private static string messageText28;
        private static string messageText29;
        private static string messageText30;
        private static string messageText31;
        private static string messageText32;
        private static string messageText33;
        private static string messageText34;
        private static string messageText35;
        private static string messageText36;
        private static string messageText37;
        private static string messageText38;
        private static string messageText39;
        private static string messageText40;
        private static string messageText41;
        private static string messageText42;
        private static string messageText43;
        private static string messageText44;
        private static string messageText45;
        private static string messageText46;
        private static string messageText47;
        private static string messageText48;
        private static string messageText49;
        private static string messageText50;
        private static string messageText51;
        private static string messageText52;
        private static string messageText53;
        private static string messageText54;
        private static string messageText55;
        private static string messageText56;
        private static string messageText57;
        private static string messageText58;
        private static string messageText59;
        private static string messageText60;
        private static string messageText61;
        private static string messageText62;
        private static string messageText63;
        private static string messageText64;
        private static string messageText65;
        private static string messageText66;
        private static string messageText67;
        private static string messageText68;
        private static string messageText69;
        private static string messageText70;
        private static string messageText71;
        private static string messageText72;
        private static string messageText73;
        private static string messageText74;
        private static string messageText75;
        private static string messageText76;
        private static string messageText77;
        /// <summary>
        /// One flag for all catalogs, because it is static. It starts false, and once set it stays
        /// set for every instance created afterwards.
        /// </summary>
        private static bool isInitialized = false;
        /// <summary>
        /// Static readonly, so each subject can only be assigned in a static field initializer or
        /// the static constructor of this type. It cannot change after type initialization and is
        /// shared by every catalog.
        /// </summary>
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject01;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject02;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject03;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject04;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject05;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject06;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject07;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject08;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject09;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject10;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject11;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject12;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject13;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject14;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject15;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject16;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject17;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject18;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject19;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject20;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject21;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject22;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject23;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject24;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject25;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject26;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject27;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject28;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject29;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject30;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject31;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject32;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject33;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject34;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject35;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject36;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject37;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject38;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject39;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject40;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject41;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject42;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject43;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject44;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject45;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject46;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject47;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject48;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject49;
        /// <summary>
        /// The named subjects follow the same static readonly rules as the numbered ones around
        /// them. They are held in one sequence with them, so moving or renaming one does not change
        /// how it is stored.
        /// </summary>
        private static readonly BelteRia.Protocol.Interfaces.ISubject IdentitySubject;
        private static readonly BelteRia.Protocol.Interfaces.ISubject KeySubject;
        private static readonly BelteRia.Protocol.Interfaces.ISubject FormalSubject;
        private static readonly BelteRia.Protocol.Interfaces.ISubject FriendlySubject;
        private static readonly BelteRia.Protocol.Interfaces.ISubject DictionarySubject;
        private static readonly BelteRia.Protocol.Interfaces.ISubject NameSubject;
        private static readonly BelteRia.Protocol.Interfaces.ISubject ParentSubject;
        private static readonly BelteRia.Protocol.Interfaces.ISubject ChildSubject;
        private static readonly BelteRia.Protocol.Interfaces.ISubject ValueSubject;
        private static readonly BelteRia.Protocol.Interfaces.ISubject LengthSubject;
        private static readonly BelteRia.Protocol.Interfaces.ISubject OffsetSubject;
        private static readonly BelteRia.Protocol.Interfaces.ISubject FlagSubject;
        private static readonly BelteRia.Protocol.Interfaces.ISubject ExtraSubject;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject63;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject64;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject65;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject66;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject67;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject68;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject69;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject70;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject71;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject72;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject73;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject74;
        private static readonly BelteRia.Protocol.Interfaces.ISubject subject75;
        /// <summary>
        /// Each catalog gets its own empty list here. Subjects added to it are separate from the
        /// static subject fields above. The field is not readonly, so the list reference itself can
        /// be replaced.
        /// </summary>
        private System.Collections.Generic.List<BelteRia.Protocol.Interfaces.ISubject> subjects = new System.Collections.Generic.List<BelteRia.Protocol.Interfaces.ISubject>();
        /// <summary>
        /// Per-instance list of key-value entries. It starts empty, so readers must handle a count
        /// of zero.
        /// </summary>
        private System.Collections.Generic.List<IKeyValueEntry> itemRecords = new System.Collections.Generic.List<IKeyValueEntry>();
        /// <summary>
        /// Per-instance list of ordinal entries, kept apart from the key-value entries above and
        /// starting empty for every new catalog.
        /// </summary>
        private System.Collections.Generic.List<IOrdinalEntry> pendingItems = new System.Collections.Generic.List<IOrdinalEntry>();
        /// <summary>
        /// Per-instance list of row changes. It starts empty and, being a List, keeps entries in
        /// the order they are added.
        /// </summary>
        private System.Collections.Generic.List<IRowChange> Operations = new System.Collections.Generic.List<IRowChange>();
        /// <summary>
        /// Only the reference is readonly, and the contents can still change. The default
        /// Dictionary comparer for string keys is ordinal and case-sensitive, not one of the
        /// culture comparers, so "Name" and "name" are distinct keys. Add throws on a duplicate
        /// key, while the indexer overwrites it.
        /// </summary>
        private readonly System.Collections.Generic.IDictionary<string, string> Aliases = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>
        /// The culture is handed to all four comparers, and nothing else in the constructor reads
        /// it. For example, building with new CultureInfo("de-DE") and no second argument gives
        /// four comparers for that culture and fallback off.
        /// </summary>
        public LocalizedCatalog(System.Globalization.CultureInfo culture, bool allowFallback = false)
        {
            // All four comparers receive the same CultureInfo instance, so their culture-dependent
            // results come from one shared culture rather than from the thread's current culture.
            numberFormatter = new CultureSymbolComparerAlt(culture);
            dateFormatter = new CultureTextOrderComparer(culture);
            collator = new CultureSymbolComparer(culture);
            messageFormatter = new CultureTextComparer(culture);
            // Because the field is readonly, this assignment in the constructor is the only point
            // where fallback can be switched on.
            this.allowFallback = allowFallback;
        }
    }
}
