/*
 * Builds the descriptions of the binding service's message types, each with a short id made from a
 * key, an identity hash and a list of field descriptions. Each identity hash mixes the type's own
 * id with two fixed ids, BindBase and BindApi. Settings not written in the code come one after
 * another from an embedded table of 32-bit integers, read through a single cursor that the local
 * functions share. So the order in which Field and Describe run decides which table entries each
 * one gets. A field that points at another type takes that type's identity hash in place of a
 * table entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

public sealed partial class EventLog : BindingBase
{
    /// <summary>
    /// offset is a local set each time Bind runs, so every call starts reading the table from the
    /// same position and builds the same descriptions again; the local functions below capture
    /// offset, BindBase and BindApi.
    /// </summary>
    private static IEnumerable<IProgramDescriptor> Bind()
    {
        // Passed unchanged to every ContractDescriptor that Describe builds.
        const string Path =
            "BelteRia.Bind";

        // Built directly with the ShortId constructor, unlike the ids below that go through
        // Assign; it is the first of the three ids that HashOf and Describe use for every type.
        var BindBase = new ShortId("BINDBASE");

        // BindApi gets no description of its own; it is the third id mixed into every identity
        // hash and formatted into every contract.
        var BindApi = Assign("P9S9748Y");
        var BooleanResponse = Assign("5WFYULZ8");
        var CancelledResponse = Assign("VOK4QKWA");
        var FailedResponse = Assign("S68U49K5");
        var IncidentResponse = Assign("M3E23ML1");
        var PingApi = Assign("4BNDNSTI");
        var Pong = Assign("VSV263HY");
        var CodeApi = Assign("HRW7CHMK");
        var Code = Assign("M6BJ1O2X");
        var ResponseApi = Assign("KXVLO5Y1");
        var VoidResponse = Assign("S9435UJ6");
        var InvokeApi = Assign("A726JCRG");
        var Where = Assign("WMV4845P");
        var Latency = Assign("9UWSW1IK");
        var ReadApi = Assign("FLO23V02");
        var Paging = Assign("W892UB03");
        var Graph = Assign("C29PWQW4");
        var Signature = Assign("PVI3XRK1");
        var Contract = Assign("4LDQXH54");
        var ContractApi = Assign("5CPR89MC");
        var Statistics = Assign("X7QZ5733");

        // Every hash shares BindBase and BindApi, so only each type's own id tells two hashes
        // apart; these must exist before the list is built because the Where, Latency, Paging,
        // Signature and Contract fields take them as references.
        var BooleanResponseIdentity = HashOf(BooleanResponse);
        var CancelledResponseIdentity = HashOf(CancelledResponse);
        var FailedResponseIdentity = HashOf(FailedResponse);
        var IncidentResponseIdentity = HashOf(IncidentResponse);
        var PingApiIdentity = HashOf(PingApi);
        var PongIdentity = HashOf(Pong);
        var CodeApiIdentity = HashOf(CodeApi);
        var CodeIdentity = HashOf(Code);
        var ResponseApiIdentity = HashOf(ResponseApi);
        var VoidResponseIdentity = HashOf(VoidResponse);
        var InvokeApiIdentity = HashOf(InvokeApi);
        var WhereIdentity = HashOf(Where);
        var LatencyIdentity = HashOf(Latency);
        var ReadApiIdentity = HashOf(ReadApi);
        var PagingIdentity = HashOf(Paging);
        var GraphIdentity = HashOf(Graph);
        var SignatureIdentity = HashOf(Signature);
        var ContractIdentity = HashOf(Contract);
        var ContractApiIdentity = HashOf(ContractApi);
        var StatisticsIdentity = HashOf(Statistics);

        // Settings are read one after another from the embedded data table.
        int offset = 26876;

        // The collection initializer builds entries top to bottom, and each entry's fields are
        // built before its own Describe reads, so this order is the table's order and moving,
        // adding or removing a type or field shifts every later read. For example,
        // BooleanResponse's one field reads 32 bytes from 26876 to 26908, Describe then reads at
        // 26908 and 26912, and CancelledResponse starts at 26916.
        return new Collection<IProgramDescriptor>
        {
            Describe(BooleanResponse, BooleanResponseIdentity, "BooleanResponse", new Collection<IFieldDescriptor4>
            {
                Field("VY9Z4X97", "LinearId8"),
            }),
            Describe(CancelledResponse, CancelledResponseIdentity, "CancelledResponse", new Collection<IFieldDescriptor4>
            {
                Field("X06KLSI7", "LinearId8"),
            }),
            Describe(FailedResponse, FailedResponseIdentity, "FailedResponse", new Collection<IFieldDescriptor4>
            {
                Field("IJG818Q4", "LinearId8"),
                Field("A08745JN", "TriggerId"),
                Field("F9QB0IY1", "Messages"),
            }),
            Describe(IncidentResponse, IncidentResponseIdentity, "IncidentResponse", new Collection<IFieldDescriptor4>
            {
                Field("X714G5VT", "LinearId8"),
                Field("VW9SZ35I", "IncidentId"),
            }),
            Describe(PingApi, PingApiIdentity, "PingApi", new Collection<IFieldDescriptor4>
            {
                Field("Y1LW8DSL", "LinearId8"),
                Field("OHJTOQHD", "Host"),
                Field("QBDS3X1W", "Port"),
                Field("S4N0DZMZ", "Pcr"),
            }),
            Describe(Pong, PongIdentity, "Pong", new Collection<IFieldDescriptor4>
            {
                Field("W9EV5OSH", "LinearId8"),
                Field("WJYDF79A", "Realm"),
                Field("S48LPM8O", "RealmId"),
                Field("J0OJYMZX", "UtcTicks"),
                Field("AYSID8UF", "Track"),
            }),
            Describe(CodeApi, CodeApiIdentity, "CodeApi", new Collection<IFieldDescriptor4>
            {
                Field("Y1LW8DSL", "LinearId8"),
                Field("0ODSEIA4", "ProgramId"),
                Field("VBTGYK6A", "Before"),
                Field("IOCFEML4", "Language"),
                Field("J2GEW6AO", "Copyright"),
            }),
            Describe(Code, CodeIdentity, "Code", new Collection<IFieldDescriptor4>
            {
                Field("AQ95H6OV", "LinearId8"),
                Field("KR4JK5KR", "PocoZip"),
                Field("YGICIEUS", "Namespace"),
                Field("BAOSNJTM", "Principal"),
            }),
            Describe(ResponseApi, ResponseApiIdentity, "ResponseApi", new Collection<IFieldDescriptor4>
            {
                Field("D18W2W8O", "LinearId8"),
                Field("M17TV692", "Pcr"),
                Field("W4W5QU7R", "Binary"),
            }),
            Describe(VoidResponse, VoidResponseIdentity, "VoidResponse", new Collection<IFieldDescriptor4>
            {
                Field("VIYBUTPZ", "LinearId8"),
            }),
            Describe(InvokeApi, InvokeApiIdentity, "InvokeApi", new Collection<IFieldDescriptor4>
            {
                Field("P4KW7FW4", "LinearId8"),
                Field("KTJMB2NV", "Pcr"),
                Field("B8WL9L2J", "Pmr"),
                Field("F9T2149R", "Binary"),
                Field("V7ZD6N3U", "Compress"),
                Field("E8FA1J1X", "Forwarded"),
                Field("LU4ZIH9P", "TransactId"),
                Field("W5WLED7G", "RealmId"),
            }),
            Describe(Where, WhereIdentity, "Where", new Collection<IFieldDescriptor4>
            {
                Field("GA1HWR41", "LinearId8"),
                Field("GP6JUO5R", "Union"),
                Field("S9WAFN05", "ClassId"),
                Field("BVA3DY74", "Field"),
                Field("Y9OR25UE", "Equate"),
                Field("G08C83GF", "Criteria"),
            }),
            Describe(Latency, LatencyIdentity, "Latency", new Collection<IFieldDescriptor4>
            {
                Field("P4PWINH3", "LinearId8"),
                Field("W7NMFW94", "Limit"),
                Field("YACBR5BM", "Limitation"),
            }),
            Describe(ReadApi, ReadApiIdentity, "ReadApi", new Collection<IFieldDescriptor4>
            {
                Field("E3X9YA97", "LinearId8"),
                Field("V1KUIZ9V", "Pcr"),
                Field("DLHB218N", "Where", WhereIdentity),
                Field("L76OS438", "Offset"),
                Field("WL27QH8G", "Extent"),
                Field("L83V823J", "Isolation"),
                Field("A5F681G7", "Consistency"),
                Field("FNVQJIN2", "TimeSlice"),
                Field("M9S14HXP", "AggLock"),
                Field("LQOEOQO3", "Nibble"),
                Field("OKU7J7MX", "Latency", LatencyIdentity),
            }),
            Describe(Paging, PagingIdentity, "Paging", new Collection<IFieldDescriptor4>
            {
                Field("EUNE4070", "LinearId8"),
                Field("DGO7R2EF", "Page"),
                Field("DO73V56C", "Of"),
                Field("R31194B0", "Count"),
                Field("D6487A80", "From"),
            }),
            Describe(Graph, GraphIdentity, "Graph", new Collection<IFieldDescriptor4>
            {
                Field("W82WWS0P", "LinearId8"),
                Field("N7643855", "RevisionId"),
                Field("GCHX1E6W", "Binary"),
                Field("P4WDAN16", "Paging", PagingIdentity),
            }),
            Describe(Signature, SignatureIdentity, "Signature", new Collection<IFieldDescriptor4>
            {
                Field("ZGWTBITN", "LinearId8"),
                Field("HICSCVFS", "FidHash"),
                Field("K9F4AE7P", "Fid8"),
                Field("ZY6X4FAY", "Ordinal"),
                Field("6DSHJHWL", "Primitive"),
                Field("H9NA3FZ8", "Name"),
                Field("ILEI7GD9", "Collective"),
                Field("NMBAO5JR", "Required"),
                Field("HK1Z59OR", "Relativity"),
                Field("0EUIWTLS", "Pcr"),
                Field("AI5YV7WL", "Cardinality"),
                Field("92398AGK", "Formal"),
            }),
            Describe(Contract, ContractIdentity, "Contract", new Collection<IFieldDescriptor4>
            {
                Field("8O2QSB30", "LinearId8"),
                Field("YXPIS9S2", "ProgramId"),
                Field("K7XEP16T", "ClassId"),
                Field("A4YD20B7", "RevisionId"),
                Field("EWHG3NOX", "Pcr"),
                Field("BJQZA3XY", "Name"),
                Field("OWRYFOXV", "Ns"),
                Field("FMVYF6HC", "Composite"),
                Field("NTBDHFHD", "Signatures", SignatureIdentity),
            }),
            Describe(ContractApi, ContractApiIdentity, "ContractApi", new Collection<IFieldDescriptor4>
            {
                Field("N4HD8Q83", "LinearId8"),
                Field("RNXIQEXD", "ProgramId"),
                Field("98ZABDBN", "Contracts", ContractIdentity),
                Field("3GK309WM", "Track"),
            }),
            Describe(Statistics, StatisticsIdentity, "Statistics", new Collection<IFieldDescriptor4>
            {
                Field("D8VW28L8", "LinearId8"),
                Field("R31F08WB", "Continuum"),
                Field("OV1UKM53", "Stats"),
            }),
        };

        // Declared static, so it captures nothing from Bind; it starts from a default ShortId and
        // lets Id8Assigner fill it in from the key through the ref argument.
        static ShortId Assign(string key)
        {
            ShortId id = default;
            Id8Assigner.Assign(ref id, key);
            return id;
        }

        // Uses the captured BindBase and BindApi, so it is only called after both are set, as the
        // identity lines above are.
        int HashOf(ShortId id) =>
            ByteHelper.Combine(
                IdentityConverter.Convert(BindBase),
                IdentityConverter.Convert(id),
                IdentityConverter.Convert(BindApi));

        int Next()
        {
            // Reads the four-byte integer at the cursor's current position in the embedded table.
            int value = EmbeddedData.ReadInt32(offset);
            // Moves the cursor by the size of the value just read, so back-to-back reads never
            // overlap and each call takes the next entry.
            offset += 4;
            return value;
        }

        // The first value is a hash of the key's converted id bytes, so it does not depend on the
        // table. The arguments run left to right, which fixes the read order. A field with no
        // reference reads eight integers (32 bytes). A field with a reference reads seven (28
        // bytes), because ?? only calls Next() when reference is null. Enum settings are narrowed
        // to a byte before the cast, and the required flag is true for any nonzero entry.
        IFieldDescriptor4 Field(string key, string name, int? reference = null) =>
            new FieldDescriptor(
                ByteHelper.Hash(BitConverter.GetBytes(IdentityConverter.Convert(new ShortId(key)))),
                key,
                Next(),
                (Primitive)(byte)Next(),
                name,
                (Collective)(byte)Next(),
                Next() != 0,
                (OrphanKind)(byte)Next(),
                reference ?? Next(),
                (Cardinality)(byte)Next(),
                null,
                Next(),
                "IDENTITY");

        // Runs only after its fields collection is complete, so its two reads, a flag that is true
        // when nonzero and then an integer, always come after every field read of the same type.
        // BindBase, the type's id and BindApi are formatted in the same order that HashOf combines
        // them.
        IProgramDescriptor Describe(ShortId id, int hash, string name, Collection<IFieldDescriptor4> fields) =>
            new ContractDescriptor(
                IdFormatter.Convert(BindBase),
                IdFormatter.Convert(id),
                IdFormatter.Convert(BindApi),
                hash,
                name,
                Path,
                Next() != 0,
                fields,
                Next(),
                "IDENTITY");
    }
}
