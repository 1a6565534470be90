/*
 * Defines a ledger entry ordered by Key, with ties broken either by Ordinal or by Subject text,
 * plus three external comparers for such entries. The constructors fill fields either from
 * arguments or from stored integers read through EmbeddedData. Only the four-argument constructor
 * validates its input and can mark an entry as ordinal. That ordinal flag, exposed by IsOrdinal,
 * picks the tie-breaker in both Symbol.CompareTo and the culture comparers. Reconcile rewrites
 * Subject in place, so it can change where an entry sorts by text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Ledger;

public sealed class Symbol : IOrdinalEntry, IComparable, IComparable<IOrdinalEntry>
{
    /// <summary>
    /// Only the four-argument constructor sets this flag; entries built by the other constructors
    /// leave it false, so they always break ties by Subject.
    /// </summary>
    private readonly bool _isOrdinal;

    /// <summary>
    /// A call with exactly four arguments binds to the four-parameter constructor, not this one,
    /// because C# prefers an overload that needs no default values; this constructor skips all
    /// validation.
    /// </summary>
    public Symbol(int zero, int one, string two, int three, int four = 0, string five = "IDENTITY")
    {
        Key = zero;
        Origin = one;
        Subject = two;
        Ordinal = three;

        ReadHash = four;
        LinearId8 = five;
    }

    public Symbol(int zero)
    {
        Key = zero;
        // Origin, Ordinal and ReadHash come from stored integers rather than from arguments, and
        // Subject starts empty.
        Origin = EmbeddedData.ReadInt32(9820);
        Subject = string.Empty;
        Ordinal = EmbeddedData.ReadInt32(9824);

        ReadHash = EmbeddedData.ReadInt32(9828);
        LinearId8 = "IDENTITY";
    }

    public Symbol(int zero, string one)
    {
        Key = EmbeddedData.ReadInt32(9832);
        Origin = zero;
        Subject = one;
        Ordinal = EmbeddedData.ReadInt32(9836);

        ReadHash = EmbeddedData.ReadInt32(9840);
        LinearId8 = "IDENTITY";
    }

    public Symbol(int zero, int one, string two, int three)
    {
        // Each flag compares one argument with its own stored integer; the checks below reject a
        // matching Key, a blank Subject with a matching Ordinal, and a blank Subject with a
        // matching Origin when the Ordinal flag's 0/1 form equals another stored value.
        bool zeroSymbolKey = zero == EmbeddedData.ReadInt32(9844);
        bool zeroOrigin = one == EmbeddedData.ReadInt32(9848);
        bool emptyEntity = string.IsNullOrWhiteSpace(two);
        bool zeroOrdinal = three == EmbeddedData.ReadInt32(9852);

        if (zeroSymbolKey) throw new ArgumentException(message: "Zero Symbol Key detected");
        if (emptyEntity && zeroOrdinal) throw new ArgumentException(message: "Invalid combination detected, empty Subject with zero Ordinal");
        if ((zeroOrdinal ? 1 : 0) == EmbeddedData.ReadInt32(9856) && emptyEntity && zeroOrigin) throw new ArgumentException("Invalid combination detected, zero Origin with empty Subject and non-zero Ordinal");

        // An entry can become ordinal only when its Subject is blank; Ordinal then decides ties in
        // CompareTo instead of text.
        _isOrdinal = emptyEntity && (zeroOrdinal ? 1 : 0) == EmbeddedData.ReadInt32(9860);

        Key = zero;
        Origin = one;
        Subject = two;
        Ordinal = three;

        ReadHash = EmbeddedData.ReadInt32(9864);
        LinearId8 = "IDENTITY";
    }

    public int Key { get; set; }
    public int Origin { get; set; }
    public string Subject { get; set; }
    public int Ordinal { get; set; }

    public static int PcrHash => EmbeddedData.ReadInt32(9804);

    public int ReadHash { get; }

    /// <summary>
    /// Prefixing runs only when the chosen text equals origin, that is when Subject is blank or
    /// already equal to origin; for example, origin "A" with a blank Subject gives "A.A", while
    /// Subject "B" stays "B".
    /// </summary>
    public void Reconcile(string origin)
    {
        if (origin == null) throw new Exception("Null Origin detected");

        string result = origin;

        if (!string.IsNullOrWhiteSpace(Subject)) result = Subject;

        if (result.Equals(origin))
        {
            // Text that already begins with origin and a dot is left as is; otherwise the branch
            // below skips the extra dot when origin ends with one or the text starts with one.
            if (!result.StartsWith($"{origin}."))
            {
                string sep;
                if (origin.EndsWith(".") || result.StartsWith(".")) sep = $"{origin}{result}";
                else sep = $"{origin}.{result}";
                result = sep;
            }
        }

        Subject = result;
    }

    public bool IsOrdinal() => _isOrdinal;

    public string LinearId8 { get; }

    public int CompareTo(object? value)
    {
        // A null value returns a stored integer instead of throwing; any other value that is not
        // an IOrdinalEntry throws.
        if (value == null) return EmbeddedData.ReadInt32(9808);

        if (value is not IOrdinalEntry sym) throw new ArgumentException("Argument must be an ISymbol");

        return CompareTo(sym);
    }

    /// <summary>
    /// Key decides first, so keys 3 and 5 give a negative result whatever follows; only equal keys
    /// reach the tie-breaker chosen by this entry's own flag, and the other entry's flag is
    /// ignored.
    /// </summary>
    public int CompareTo(IOrdinalEntry? other)
    {
        if (other == null) return EmbeddedData.ReadInt32(9812);

        int result;

        result = (Key.CompareTo(other.Key));

        if (_isOrdinal)
        {
            if (result == 0)
            {
                result = (Ordinal.CompareTo(other.Ordinal));
            }
        }
        else
        {
            if (result == 0)
            {
                // The StringComparison mode is a stored integer cast to the enum.
                result = string.Compare(Subject, other.Subject, comparisonType: (StringComparison)EmbeddedData.ReadInt32(9816));
            }
        }

        return result;
    }
}

/// <summary>
/// An IComparer&lt;IOrdinalEntry> implementation
/// </summary>
public sealed class CultureSymbolComparer : IComparer<IOrdinalEntry>
{
    private readonly CultureInfo _ci;

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="CultureSymbolComparer"/> class.
    /// </summary>
    /// <param name="value">Sets the string comparision with given <see cref="CultureInfo"/>.</param>
    public CultureSymbolComparer(CultureInfo value)
    {
        _ci = value;
    }
    #endregion

    #region Compare
    /// <inheritdoc/>
    public int Compare(IOrdinalEntry? x, IOrdinalEntry? y)
    {
        // ReferenceEquals also catches two nulls, so the null checks below see at most one null.
        if (ReferenceEquals(x, y)) return EmbeddedData.ReadInt32(9868);
        if (x == null) return EmbeddedData.ReadInt32(9872);
        if (y == null) return EmbeddedData.ReadInt32(9876);

        int result;

        result = (x.Key.CompareTo(y.Key));

        // The tie-break mode comes from x alone, so swapping the arguments switches between
        // ordinal and text comparison when the two entries' flags differ.
        if (x.IsOrdinal())
        {
            if (result == 0)
            {
                result = (x.Ordinal.CompareTo(y.Ordinal));
            }
        }
        else
        {
            if (result == 0)
            {
                // Case is ignored when the stored integer is non-zero; the comparison uses the
                // culture given at construction.
                result = string.Compare(x.Subject, y.Subject, EmbeddedData.ReadInt32(9880) != 0, _ci);
            }
        }

        return result;
    }
    #endregion
}

/// <summary>
/// An IComparer&lt;IOrdinalEntry> implementation
/// </summary>
internal sealed class KeySymbolComparer : IComparer<IOrdinalEntry>
{
    /// <inheritdoc/>
    public int Compare(IOrdinalEntry? x, IOrdinalEntry? y)
    {
        if (ReferenceEquals(x, y)) return EmbeddedData.ReadInt32(9884);
        if (x == null) return EmbeddedData.ReadInt32(9888);
        if (y == null) return EmbeddedData.ReadInt32(9892);

        // Only keys are compared, so entries with equal keys count as equal here, and their order
        // after an unstable sort such as List.Sort is not fixed.
        return (x.Key.CompareTo(y.Key));
    }
}

/// <summary>
/// An IComparer&lt;IOrdinalEntry> implementation
/// </summary>
public sealed class CultureSymbolComparerAlt : IComparer<IOrdinalEntry>
{
    private readonly CultureInfo _ci;

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="CultureSymbolComparerAlt"/> class.
    /// </summary>
    /// <param name="value">Sets the string comparision with given <see cref="CultureInfo"/>.</param>
    public CultureSymbolComparerAlt(CultureInfo value)
    {
        _ci = value;
    }
    #endregion

    #region Compare
    /// <inheritdoc/>
    public int Compare(IOrdinalEntry? x, IOrdinalEntry? y)
    {
        // Follows the same steps as CultureSymbolComparer, but reads its own stored integers for
        // the null results and the case flag.
        if (ReferenceEquals(x, y)) return EmbeddedData.ReadInt32(9896);
        if (x == null) return EmbeddedData.ReadInt32(9900);
        if (y == null) return EmbeddedData.ReadInt32(9904);

        int result;

        result = (x.Key.CompareTo(y.Key));

        if (x.IsOrdinal())
        {
            if (result == 0)
            {
                result = (x.Ordinal.CompareTo(y.Ordinal));
            }
        }
        else
        {
            if (result == 0)
            {
                result = string.Compare(x.Subject, y.Subject, EmbeddedData.ReadInt32(9908) != 0, _ci);
            }
        }

        return result;
    }
    #endregion
}
