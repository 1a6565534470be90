/*
 * Checks the program identity and a dotted subject, splits the subject into two to five parts and
 * keeps each part that UnwrapName accepts as a SensitiveValue in entries, along with a wildcard
 * flag. The number of kept entries, not the number of parts, picks which name forms are built.
 * Each VarianceRecord holds the same name rendered three ways, through ComparableSubjectSubject,
 * ComparableSubjectOriginal and ComparableSubjectAsCompare. elementList and fieldList collect whole-name forms, with
 * and without the ownerId prefix or joined to elementIdentity or id, while modelVariance,
 * schemaVariance, baseVariance and fallbackVariance each hold one part. profile and isHidden are
 * read from EmbeddedData with fixed arguments during construction, so the result depends on that
 * data as well as on the arguments.
 */
using System.Collections.ObjectModel;
using BelteRia.Identity;
using BelteRia.Protocol.Interfaces;

namespace Ledger;

public sealed partial class Subject : ISubject, IComparable, IComparable<ISubject>
{
    // entries, elementList, fieldList and syncRoot are declared once, in Subject.cs.
    // entries: parsed subject parts in subject order, holding only those for which UnwrapName returned
    // non-null. Its Count can be below the part count, even zero, and it selects every branch
    // below.
    // elementList: whole-name forms, two for each count from one to four entries, always followed by one record
    // holding elementIdentity alone; five entries leave only that last record.
    // fieldList: whole-name and identity-joined forms, built only for two to five entries; one or zero
    // entries leave it empty.

    /// <summary>
    /// Invalid subject, maximum of five parts expected.
    /// For example, efd9ea82.3bdf1791.b1e7125c.5ed81967.Destination
    /// </summary>
    public Subject(ShortId programId, ShortId invocationId, string subject, ShortId authenticationId, bool allowWildcard = false, int mask = 0)
    {
        // Checked before any field is set, so a blank program identity fails without building
        // anything.
        if (string.IsNullOrWhiteSpace(programId.Get()))
        {
            throw new ArgumentException("Invalid programId");
        }

        if (string.IsNullOrWhiteSpace(subject))
        {
            throw new ArgumentException("Invalid subject");
        }

        this.ownerId         = programId;
        this.elementIdentity = invocationId;
        this.id              = authenticationId;
        this.order           = mask;
        this.name            = subject;

        // ToString runs after ownerId, elementIdentity, id, order and name are assigned, so any of
        // them it uses are already set; input whose rendering parses as an absolute URI is refused
        // before any parts are parsed.
        if (Uri.TryCreate(ToString(), UriKind.Absolute, out _))
        {
            throw new ApplicationException("Subject URI not currently supported");
        }

        // The int from EmbeddedData is cast to byte first, which in the default unchecked context
        // keeps only its low eight bits, and that byte becomes the Stage2 value.
        profile = (Stage2)(byte)EmbeddedData.ReadInt32(2456);

        // RemoveEmptyEntries drops empty pieces, so "a..b" and ".a.b." both give two parts and
        // stray dots never count toward the limit.
        var parts = subject.Split(".", StringSplitOptions.RemoveEmptyEntries);

        // Only two to five parts pass; a single name such as "Destination" gives one part and
        // throws, and so does a six-part name.
        if (parts.Length is <= 1 or>= 6)
        {
            throw new ArgumentException(
                $"Invalid subject, minimum of two and maximum of five parts expected. {subject} contains {parts.Length} parts");
        }

        // Parts are visited left to right, so entries[0] is always the leftmost kept part; a part
        // that UnwrapName maps to null is skipped, which is why the later branches test
        // entries.Count rather than parts.Length.
        foreach (var part in parts)
        {
            var unwrapped = UnwrapName(part, out var wild);
            if (unwrapped != null)
            {
                // Both the original part and its unwrapped form are kept. A true allowWildcard
                // forces the wildcard flag on for every entry, while false leaves each part's own
                // flag.
                entries.Add(new SensitiveValue(part, unwrapped, wild | allowWildcard));
            }
        }

        // Reachable only when UnwrapName dropped parts, since at least two parts passed the length
        // check.
        if (entries.Count == 1)
        {
            var first = entries[0];
            // isHidden is set only for one, two or three entries; four or five entries leave it
            // untouched in this constructor.
            isHidden = EmbeddedData.ReadInt32(2500) != 0;
            // The first record carries the ownerId prefix. Interpolation renders a null formatter
            // result as empty, so a null still gives ownerId followed by a trailing dot.
            elementList.Add(new VarianceRecord($"{ownerId}.{ComparableSubjectSubject.Invoke(first)}",
                $"{ownerId}.{ComparableSubjectOriginal.Invoke(first)}",
                $"{ownerId}.{ComparableSubjectAsCompare.Invoke(first)}"));
            // The bare form passes each single result directly rather than interpolating it, so ??
            // "" is what keeps null out of the record's fields.
            elementList.Add(new VarianceRecord(ComparableSubjectSubject.Invoke(first) ?? "",
                ComparableSubjectOriginal.Invoke(first) ?? "",
                ComparableSubjectAsCompare.Invoke(first) ?? ""));
        }

        // The same pair as above for two entries: the ownerId-prefixed form first, then the bare
        // joined name.
        if (entries.Count == 2)
        {
            var first  = entries[0];
            var second = entries[1];
            isHidden = EmbeddedData.ReadInt32(2540) != 0;
            elementList.Add(new VarianceRecord(
                $"{ownerId}.{ComparableSubjectSubject.Invoke(first)}.{ComparableSubjectSubject.Invoke(second)}",
                $"{ownerId}.{ComparableSubjectOriginal.Invoke(first)}.{ComparableSubjectOriginal.Invoke(second)}",
                $"{ownerId}.{ComparableSubjectAsCompare.Invoke(first)}.{ComparableSubjectAsCompare.Invoke(second)}"));
            // string.Concat treats null arguments as empty, so a null result still leaves the dot
            // between the two parts.
            elementList.Add(new VarianceRecord(
                string.Concat(ComparableSubjectSubject.Invoke(first), ".", ComparableSubjectSubject.Invoke(second)),
                string.Concat(ComparableSubjectOriginal.Invoke(first), ".", ComparableSubjectOriginal.Invoke(second)),
                string.Concat(ComparableSubjectAsCompare.Invoke(first), ".", ComparableSubjectAsCompare.Invoke(second))));
        }

        // Three and four entries follow the same prefixed-then-bare order; five entries add
        // nothing to elementList.
        if (entries.Count == 3)
        {
            var first  = entries[0];
            var second = entries[1];
            var third  = entries[2];
            elementList.Add(new VarianceRecord(
                $"{ownerId}.{ComparableSubjectSubject.Invoke(first)}.{ComparableSubjectSubject.Invoke(second)}.{ComparableSubjectSubject.Invoke(third)}",
                $"{ownerId}.{ComparableSubjectOriginal.Invoke(first)}.{ComparableSubjectOriginal.Invoke(second)}.{ComparableSubjectOriginal.Invoke(third)}",
                $"{ownerId}.{ComparableSubjectAsCompare.Invoke(first)}.{ComparableSubjectAsCompare.Invoke(second)}.{ComparableSubjectAsCompare.Invoke(third)}"));
            elementList.Add(new VarianceRecord(
                $"{ComparableSubjectSubject.Invoke(first)}.{ComparableSubjectSubject.Invoke(second)}.{ComparableSubjectSubject.Invoke(third)}",
                $"{ComparableSubjectOriginal.Invoke(first)}.{ComparableSubjectOriginal.Invoke(second)}.{ComparableSubjectOriginal.Invoke(third)}",
                $"{ComparableSubjectAsCompare.Invoke(first)}.{ComparableSubjectAsCompare.Invoke(second)}.{ComparableSubjectAsCompare.Invoke(third)}"));
        }

        if (entries.Count == 4)
        {
            var first  = entries[0];
            var second = entries[1];
            var third  = entries[2];
            var fourth = entries[3];
            elementList.Add(new VarianceRecord(
                $"{ownerId}.{ComparableSubjectSubject.Invoke(first)}.{ComparableSubjectSubject.Invoke(second)}.{ComparableSubjectSubject.Invoke(third)}.{ComparableSubjectSubject.Invoke(fourth)}",
                $"{ownerId}.{ComparableSubjectOriginal.Invoke(first)}.{ComparableSubjectOriginal.Invoke(second)}.{ComparableSubjectOriginal.Invoke(third)}.{ComparableSubjectOriginal.Invoke(fourth)}",
                $"{ownerId}.{ComparableSubjectAsCompare.Invoke(first)}.{ComparableSubjectAsCompare.Invoke(second)}.{ComparableSubjectAsCompare.Invoke(third)}.{ComparableSubjectAsCompare.Invoke(fourth)}"));
            elementList.Add(new VarianceRecord(
                $"{ComparableSubjectSubject.Invoke(first)}.{ComparableSubjectSubject.Invoke(second)}.{ComparableSubjectSubject.Invoke(third)}.{ComparableSubjectSubject.Invoke(fourth)}",
                $"{ComparableSubjectOriginal.Invoke(first)}.{ComparableSubjectOriginal.Invoke(second)}.{ComparableSubjectOriginal.Invoke(third)}.{ComparableSubjectOriginal.Invoke(fourth)}",
                $"{ComparableSubjectAsCompare.Invoke(first)}.{ComparableSubjectAsCompare.Invoke(second)}.{ComparableSubjectAsCompare.Invoke(third)}.{ComparableSubjectAsCompare.Invoke(fourth)}"));
        }

        // Added for every entry count, including zero, and always last in elementList; all three
        // forms are the same elementIdentity text.
        elementList.Add(new VarianceRecord($"{elementIdentity}", $"{elementIdentity}", $"{elementIdentity}"));

        // This second pass fills the single-part slots and fieldList; in every case here
        // fallbackVariance takes the last entry.
        if (entries.Count == 2)
        {
            var first  = entries[0];
            var second = entries[1];
            // This read replaces the isHidden value taken in the earlier two-entry block, so only
            // this one remains.
            isHidden = EmbeddedData.ReadInt32(2736) != 0;
            // With two entries, modelVariance and baseVariance are both built from the first
            // entry, and schemaVariance is not set.
            modelVariance = new VarianceRecord(ComparableSubjectSubject.Invoke(first), ComparableSubjectOriginal.Invoke(first),
                ComparableSubjectAsCompare.Invoke(first));
            baseVariance = new VarianceRecord(ComparableSubjectSubject.Invoke(first), ComparableSubjectOriginal.Invoke(first),
                ComparableSubjectAsCompare.Invoke(first));
            fallbackVariance = new VarianceRecord(ComparableSubjectSubject.Invoke(second), ComparableSubjectOriginal.Invoke(second),
                ComparableSubjectAsCompare.Invoke(second));

            fieldList.Add(new VarianceRecord(
                $"{ownerId}.{ComparableSubjectSubject.Invoke(first)}.{ComparableSubjectSubject.Invoke(second)}",
                $"{ownerId}.{ComparableSubjectOriginal.Invoke(first)}.{ComparableSubjectOriginal.Invoke(second)}",
                $"{ownerId}.{ComparableSubjectAsCompare.Invoke(first)}.{ComparableSubjectAsCompare.Invoke(second)}"));
            fieldList.Add(new VarianceRecord(
                string.Concat(ComparableSubjectSubject.Invoke(first), ".", ComparableSubjectSubject.Invoke(second)),
                string.Concat(ComparableSubjectOriginal.Invoke(first), ".", ComparableSubjectOriginal.Invoke(second)),
                string.Concat(ComparableSubjectAsCompare.Invoke(first), ".", ComparableSubjectAsCompare.Invoke(second))));
            // The last entry is joined to elementIdentity, then elementIdentity to id. For
            // "Orders.Created" with both parts kept, this record is elementIdentity, a dot, then
            // Created as each formatter renders it.
            fieldList.Add(new VarianceRecord($"{elementIdentity}.{ComparableSubjectSubject.Invoke(second)}",
                $"{elementIdentity}.{ComparableSubjectOriginal.Invoke(second)}",
                $"{elementIdentity}.{ComparableSubjectAsCompare.Invoke(second)}"));
            fieldList.Add(new VarianceRecord($"{elementIdentity}.{id}", $"{elementIdentity}.{id}",
                $"{elementIdentity}.{id}"));
        }

        if (entries.Count == 3)
        {
            var first  = entries[0];
            var second = entries[1];
            var third  = entries[2];
            // Three entries map one to one: the first to modelVariance, the second to baseVariance
            // and the third to fallbackVariance.
            isHidden = EmbeddedData.ReadInt32(2828) != 0;
            modelVariance = new VarianceRecord(ComparableSubjectSubject.Invoke(first), ComparableSubjectOriginal.Invoke(first),
                ComparableSubjectAsCompare.Invoke(first));
            baseVariance = new VarianceRecord(ComparableSubjectSubject.Invoke(second), ComparableSubjectOriginal.Invoke(second),
                ComparableSubjectAsCompare.Invoke(second));
            fallbackVariance = new VarianceRecord(ComparableSubjectSubject.Invoke(third), ComparableSubjectOriginal.Invoke(third),
                ComparableSubjectAsCompare.Invoke(third));

            fieldList.Add(new VarianceRecord(
                $"{ownerId}.{ComparableSubjectSubject.Invoke(first)}.{ComparableSubjectSubject.Invoke(second)}.{ComparableSubjectSubject.Invoke(third)}",
                $"{ownerId}.{ComparableSubjectOriginal.Invoke(first)}.{ComparableSubjectOriginal.Invoke(second)}.{ComparableSubjectOriginal.Invoke(third)}",
                $"{ownerId}.{ComparableSubjectAsCompare.Invoke(first)}.{ComparableSubjectAsCompare.Invoke(second)}.{ComparableSubjectAsCompare.Invoke(third)}"));
            fieldList.Add(new VarianceRecord(
                $"{ComparableSubjectSubject.Invoke(first)}.{ComparableSubjectSubject.Invoke(second)}.{ComparableSubjectSubject.Invoke(third)}",
                $"{ComparableSubjectOriginal.Invoke(first)}.{ComparableSubjectOriginal.Invoke(second)}.{ComparableSubjectOriginal.Invoke(third)}",
                $"{ComparableSubjectAsCompare.Invoke(first)}.{ComparableSubjectAsCompare.Invoke(second)}.{ComparableSubjectAsCompare.Invoke(third)}"));
            fieldList.Add(new VarianceRecord($"{elementIdentity}.{ComparableSubjectSubject.Invoke(third)}",
                $"{elementIdentity}.{ComparableSubjectOriginal.Invoke(third)}",
                $"{elementIdentity}.{ComparableSubjectAsCompare.Invoke(third)}"));
            fieldList.Add(new VarianceRecord($"{elementIdentity}.{id}", $"{elementIdentity}.{id}",
                $"{elementIdentity}.{id}"));
        }

        // Four entries are the first count to set schemaVariance, taken from the second entry,
        // with base from the third and fallback from the fourth.
        if (entries.Count == 4)
        {
            var first  = entries[0];
            var second = entries[1];
            var third  = entries[2];
            var fourth = entries[3];
            modelVariance = new VarianceRecord(ComparableSubjectSubject.Invoke(first), ComparableSubjectOriginal.Invoke(first),
                ComparableSubjectAsCompare.Invoke(first));
            schemaVariance = new VarianceRecord(ComparableSubjectSubject.Invoke(second), ComparableSubjectOriginal.Invoke(second),
                ComparableSubjectAsCompare.Invoke(second));
            baseVariance = new VarianceRecord(ComparableSubjectSubject.Invoke(third), ComparableSubjectOriginal.Invoke(third),
                ComparableSubjectAsCompare.Invoke(third));
            fallbackVariance = new VarianceRecord(ComparableSubjectSubject.Invoke(fourth), ComparableSubjectOriginal.Invoke(fourth),
                ComparableSubjectAsCompare.Invoke(fourth));

            fieldList.Add(new VarianceRecord(
                $"{ownerId}.{ComparableSubjectSubject.Invoke(first)}.{ComparableSubjectSubject.Invoke(second)}.{ComparableSubjectSubject.Invoke(third)}.{ComparableSubjectSubject.Invoke(fourth)}",
                $"{ownerId}.{ComparableSubjectOriginal.Invoke(first)}.{ComparableSubjectOriginal.Invoke(second)}.{ComparableSubjectOriginal.Invoke(third)}.{ComparableSubjectOriginal.Invoke(fourth)}",
                $"{ownerId}.{ComparableSubjectAsCompare.Invoke(first)}.{ComparableSubjectAsCompare.Invoke(second)}.{ComparableSubjectAsCompare.Invoke(third)}.{ComparableSubjectAsCompare.Invoke(fourth)}"));
            fieldList.Add(new VarianceRecord(
                $"{ComparableSubjectSubject.Invoke(first)}.{ComparableSubjectSubject.Invoke(second)}.{ComparableSubjectSubject.Invoke(third)}.{ComparableSubjectSubject.Invoke(fourth)}",
                $"{ComparableSubjectOriginal.Invoke(first)}.{ComparableSubjectOriginal.Invoke(second)}.{ComparableSubjectOriginal.Invoke(third)}.{ComparableSubjectOriginal.Invoke(fourth)}",
                $"{ComparableSubjectAsCompare.Invoke(first)}.{ComparableSubjectAsCompare.Invoke(second)}.{ComparableSubjectAsCompare.Invoke(third)}.{ComparableSubjectAsCompare.Invoke(fourth)}"));
            // From four entries on, fieldList also gets id alone, placed after the two full names
            // and before the elementIdentity forms.
            fieldList.Add(new VarianceRecord($"{id}", $"{id}", $"{id}"));
            fieldList.Add(new VarianceRecord($"{elementIdentity}.{ComparableSubjectSubject.Invoke(fourth)}",
                $"{elementIdentity}.{ComparableSubjectOriginal.Invoke(fourth)}",
                $"{elementIdentity}.{ComparableSubjectAsCompare.Invoke(fourth)}"));
            fieldList.Add(new VarianceRecord($"{elementIdentity}.{id}", $"{elementIdentity}.{id}",
                $"{elementIdentity}.{id}"));
        }

        // Five entries fill the same four slots by merging the first two into modelVariance. For
        // "A.B.C.D.E" with all parts kept, model comes from A and B joined by a dot, schema from
        // C, base from D and fallback from E.
        if (entries.Count == 5)
        {
            var first  = entries[0];
            var second = entries[1];
            var third  = entries[2];
            var fourth = entries[3];
            var fifth  = entries[4];
            modelVariance = new VarianceRecord(
                string.Concat(ComparableSubjectSubject.Invoke(first), ".", ComparableSubjectSubject.Invoke(second)),
                string.Concat(ComparableSubjectOriginal.Invoke(first), ".", ComparableSubjectOriginal.Invoke(second)),
                string.Concat(ComparableSubjectAsCompare.Invoke(first), ".", ComparableSubjectAsCompare.Invoke(second)));
            schemaVariance = new VarianceRecord(ComparableSubjectSubject.Invoke(third), ComparableSubjectOriginal.Invoke(third),
                ComparableSubjectAsCompare.Invoke(third));
            baseVariance = new VarianceRecord(ComparableSubjectSubject.Invoke(fourth), ComparableSubjectOriginal.Invoke(fourth),
                ComparableSubjectAsCompare.Invoke(fourth));
            fallbackVariance = new VarianceRecord(ComparableSubjectSubject.Invoke(fifth), ComparableSubjectOriginal.Invoke(fifth),
                ComparableSubjectAsCompare.Invoke(fifth));

            // The prefixed form for five entries has six dot-separated pieces because ownerId
            // comes first.
            fieldList.Add(new VarianceRecord(
                $"{ownerId}.{ComparableSubjectSubject.Invoke(first)}.{ComparableSubjectSubject.Invoke(second)}.{ComparableSubjectSubject.Invoke(third)}.{ComparableSubjectSubject.Invoke(fourth)}.{ComparableSubjectSubject.Invoke(fifth)}",
                $"{ownerId}.{ComparableSubjectOriginal.Invoke(first)}.{ComparableSubjectOriginal.Invoke(second)}.{ComparableSubjectOriginal.Invoke(third)}.{ComparableSubjectOriginal.Invoke(fourth)}.{ComparableSubjectOriginal.Invoke(fifth)}",
                $"{ownerId}.{ComparableSubjectAsCompare.Invoke(first)}.{ComparableSubjectAsCompare.Invoke(second)}.{ComparableSubjectAsCompare.Invoke(third)}.{ComparableSubjectAsCompare.Invoke(fourth)}.{ComparableSubjectAsCompare.Invoke(fifth)}"));
            fieldList.Add(new VarianceRecord(
                $"{ComparableSubjectSubject.Invoke(first)}.{ComparableSubjectSubject.Invoke(second)}.{ComparableSubjectSubject.Invoke(third)}.{ComparableSubjectSubject.Invoke(fourth)}.{ComparableSubjectSubject.Invoke(fifth)}",
                $"{ComparableSubjectOriginal.Invoke(first)}.{ComparableSubjectOriginal.Invoke(second)}.{ComparableSubjectOriginal.Invoke(third)}.{ComparableSubjectOriginal.Invoke(fourth)}.{ComparableSubjectOriginal.Invoke(fifth)}",
                $"{ComparableSubjectAsCompare.Invoke(first)}.{ComparableSubjectAsCompare.Invoke(second)}.{ComparableSubjectAsCompare.Invoke(third)}.{ComparableSubjectAsCompare.Invoke(fourth)}.{ComparableSubjectAsCompare.Invoke(fifth)}"));
            // id alone sits third in fieldList, matching the four-entry order, so code that walks
            // fieldList sees the same layout for four and five entries.
            fieldList.Add(new VarianceRecord($"{id}", $"{id}", $"{id}"));
            fieldList.Add(new VarianceRecord($"{elementIdentity}.{ComparableSubjectSubject.Invoke(fifth)}",
                $"{elementIdentity}.{ComparableSubjectOriginal.Invoke(fifth)}",
                $"{elementIdentity}.{ComparableSubjectAsCompare.Invoke(fifth)}"));
            fieldList.Add(new VarianceRecord($"{elementIdentity}.{id}", $"{elementIdentity}.{id}",
                $"{elementIdentity}.{id}"));
        }
    }
}
