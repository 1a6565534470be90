/*
 * Builds descriptors for eight linked record layouts, from transaction down to deposit, and
 * returns them as one collection. Each layout's reference number is computed up front from a
 * shared id, a per-layout key and a shared root, so a field can point at a layout built later. The
 * remaining field and layout settings come from one stream of 32-bit integers in embedded data,
 * read in strict order. Reordering, adding or removing any Field or Contract call therefore shifts
 * every value read after it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BelteRia.Identity;

namespace Ledger
{
public sealed partial class EventLog : BindingBase
{
    /// <summary>
    /// All local functions below capture the same id, root and offset, so each call to Field or
    /// Contract advances one shared read position.
    /// </summary>
    private static IEnumerable<IProgramDescriptor> Transaction()
    {
        const string sn = "BelteRia.Acid.Transact";
        ShortId id = new ShortId("TRANSACT");
        ShortId root = default;
        Id8Assigner.Assign(ref root, "QQPEMTE9");
        ShortId transactionKey = default;
        Id8Assigner.Assign(ref transactionKey, "TRANSKEY");
        ShortId timeLimitKey = default;
        Id8Assigner.Assign(ref timeLimitKey, "Q7M0I4O7");
        ShortId revisionKey = default;
        Id8Assigner.Assign(ref revisionKey, "D9032214");
        ShortId transitionKey = default;
        Id8Assigner.Assign(ref transitionKey, "P45VKNH4");
        ShortId continuumKey = default;
        Id8Assigner.Assign(ref continuumKey, "Z1QVTM6T");
        ShortId fragmentKey = default;
        Id8Assigner.Assign(ref fragmentKey, "EA3W4DL2");
        ShortId instructionKey = default;
        Id8Assigner.Assign(ref instructionKey, "SN6244IM");
        ShortId depositKey = default;
        Id8Assigner.Assign(ref depositKey, "V31YP410");

        // All references are derived before any descriptor is built, so linking fields such as
        // TimeLimit and Revision can use targets whose layouts are created further down.
        int transactionRef = Combine(transactionKey);
        int timeLimitRef = Combine(timeLimitKey);
        int revisionRef = Combine(revisionKey);
        int transitionRef = Combine(transitionKey);
        int continuumRef = Combine(continuumKey);
        int fragmentRef = Combine(fragmentKey);
        int instructionRef = Combine(instructionKey);
        int depositRef = Combine(depositKey);

        // Starting byte position of the settings stream in the embedded data, and the only place
        // it is set; Next moves it forward by four per read.
        int offset = 25688;

        // Collection initializer items run in order before Contract is called, so these six fields
        // read their settings before the transaction layout reads its own two.
        var transactionFields = new Collection<IFieldDescriptor4>
        {
            Field("M5MWY3A1", "LinearId8"),
            Field("AG3F9N7C", "Acidity"),
            Field("EF0BN5VK", "TimeLimit", timeLimitRef),
            Field("Q37M1PK7", "Revision", revisionRef),
            Field("N2I98G8C", "Transitions", transitionRef),
            Field("DC7A2465", "IncidentId")
        };
        // Three plain fields at 8 reads each and three linked fields at 7 each make 45 reads; with
        // this call's 2 that is 188 bytes, so the time-limit fields begin at offset 25876.
        var transaction = Contract(transactionKey, transactionRef, "Transaction", transactionFields);

        var timeLimitFields = new Collection<IFieldDescriptor4>
        {
            Field("E6I19835", "LinearId8"),
            Field("U12LCQI0", "Limit"),
            Field("FCLBTF28", "Limitation")
        };
        var timeLimit = Contract(timeLimitKey, timeLimitRef, "TimeLimit", timeLimitFields);

        var transitionFields = new Collection<IFieldDescriptor4>
        {
            Field("QKE2RL8F", "LinearId8"),
            Field("J292R6QW", "Continuum", continuumRef),
            Field("Z21792U6", "Fragments", fragmentRef),
            Field("QF79A520", "Deposits", depositRef),
            Field("O2R6I71L", "WriteApi")
        };
        var transition = Contract(transitionKey, transitionRef, "Transition", transitionFields);

        var continuumFields = new Collection<IFieldDescriptor4>
        {
            Field("ZKXLI37A", "LinearId8"),
            Field("KKOVX348", "RevisionId"),
            Field("X438O42M", "Acidity")
        };
        var continuum = Contract(continuumKey, continuumRef, "Continuum", continuumFields);

        var revisionFields = new Collection<IFieldDescriptor4>
        {
            Field("N6566PZH", "LinearId8"),
            Field("U22A78CA", "RevisionId"),
            Field("WIW48294", "Acidity"),
            Field("K6ZEVM3O", "Effective"),
            Field("SYR9728Y", "TransactionKey")
        };
        var revision = Contract(revisionKey, revisionRef, "Revision", revisionFields);

        var fragmentFields = new Collection<IFieldDescriptor4>
        {
            Field("D3R2SY09", "LinearId8"),
            Field("OX5B86IC", "ProgramKey"),
            Field("NDHAE02X", "ElementKey"),
            Field("S6V4KZF7", "Instructions", instructionRef)
        };
        var fragment = Contract(fragmentKey, fragmentRef, "Fragment", fragmentFields);

        var instructionFields = new Collection<IFieldDescriptor4>
        {
            Field("K16531MO", "LinearId8"),
            Field("LR7TPR38", "RecordKey"),
            Field("DB598X0N", "Rash"),
            Field("P45126OB", "Hash"),
            Field("S3961308", "OperationType")
        };
        var instruction = Contract(instructionKey, instructionRef, "Instruction", instructionFields);

        var depositFields = new Collection<IFieldDescriptor4>
        {
            Field("P9N05N1H", "LinearId8"),
            Field("S21267I1", "ProgramKey"),
            Field("T40L2LFC", "RevisionKey"),
            Field("GENFXT2P", "TransitionKey"),
            Field("ZFLTJMXH", "CheckSum")
        };
        var deposit = Contract(depositKey, depositRef, "Deposit", depositFields);

        // The returned order matches the build order, though the settings stream depends only on
        // the order of construction.
        return new Collection<IProgramDescriptor>
        {
            transaction,
            timeLimit,
            transition,
            continuum,
            revision,
            fragment,
            instruction,
            deposit
        };

        // The shared id and root come first and last; only the key differs between layouts.
        int Combine(ShortId key) =>
            ByteHelper.Combine(IdentityConverter.Convert(id), IdentityConverter.Convert(key), IdentityConverter.Convert(root));

        int Next()
        {
            int value = EmbeddedData.ReadInt32(offset);
            // Each read is four bytes wide, matching the Int32 just read.
            offset += 4;
            return value;
        }

        // Arguments run left to right, so a field reads its settings in parameter order. A given
        // target replaces one read, so a plain field uses 8 values and a linked field 7.
        FieldDescriptor Field(string code, string name, int? target = null) =>
            new FieldDescriptor(
                ByteHelper.FromBytes(BitConverter.GetBytes(IdentityConverter.Convert(new ShortId(code)))),
                code,
                Next(),
                (BelteRia.Reference.Primitive)(byte)Next(),
                name,
                (BelteRia.Reference.Collective)(byte)Next(),
                Next() != 0,
                (OrphanKind)(byte)Next(),
                target ?? Next(),
                (BelteRia.Reference.Cardinality)(byte)Next(),
                null,
                Next(),
                "IDENTITY");

        // Two values are read after the field list is already built, one used as a flag where
        // nonzero means true.
        ContractDescriptor Contract(ShortId key, int reference, string name, Collection<IFieldDescriptor4> fields) =>
            new ContractDescriptor(
                IdFormatter.Format(id),
                IdFormatter.Format(key),
                IdFormatter.Format(root),
                reference,
                name,
                sn,
                Next() != 0,
                fields,
                Next(),
                "IDENTITY");
    }
}
}
