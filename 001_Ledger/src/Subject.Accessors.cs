/*
 * Exposes one subject's stored identity, name, position and variances through ISubject, and orders
 * subjects by their id. The element and field lists sit behind the isActive flag, and the
 * fully-qualified accessors pick entry 0 or 1 of those lists by toggle state. UnwrapName removes
 * one outer pair of square or angle brackets from a name, and it reports angle brackets through
 * isAtom.
 */
using System;
using System.Collections.Generic;
using BelteRia.Identity;
using BelteRia.Protocol.Interfaces;

namespace Ledger;

public sealed partial class Subject : ISubject, IComparable, IComparable<ISubject>
{
    ///<inheritdoc/>
    public Stage2 Signature => profile;

    ///<inheritdoc/>
    public string Original => name;

    ///<inheritdoc/>
    public int Ordinal => order;

    ///<inheritdoc/>
    public bool Schemaless => isHidden;

    ///<inheritdoc/>
    public IEnumerable<IVariance> Elements()
    {
        // ElementFqn and FieldFqn index elementList and fieldList directly, without this guard, so
        // they rely on the lists already holding at least two entries.
        if (!isActive) InitializeVariances();
        return elementList;
    }

    ///<inheritdoc/>
    public IEnumerable<IVariance> Fields()
    {
        if (!isActive) InitializeVariances();
        return fieldList;
    }

    ///<inheritdoc/>
    public string SubjectId() => id.ToString();

    ///<inheritdoc/>
    public string ProgramId() => ownerId.ToString();

    ///<inheritdoc/>
    public IVariance Model() => modelVariance;

    ///<inheritdoc/>
    public IVariance Schema() => schemaVariance;

    ///<inheritdoc/>
    public IVariance Element() => baseVariance;

    ///<inheritdoc/>
    public IVariance Field() => fallbackVariance;

    ///<inheritdoc/>
    public IVariance ElementFqn(ToggleState qualified) =>
        qualified is ToggleState.On ? 
            elementList[0] : 
            elementList[1];

    ///<inheritdoc/>
    public IVariance FieldFqn(ToggleState qualified) => 
        qualified is ToggleState.On ? 
            fieldList[0] : 
            fieldList[1];

    ///<inheritdoc/>
    public string ElementId() => elementIdentity.ToString();

    ///<inheritdoc/>
    public string FieldId() => id.ToString();

    /// <inheritdoc/>
    public int CompareTo(object? value)
    {
        // A null argument returns 1, the same result the typed overload gives for null.
        if (value == null) return 1;
        // Any non-null object that is not an ISubject throws instead of being compared.
        var r = value as ISubject;
        return !(r is not null)
            ? throw new ArgumentException("Argument must be an ISubject")
            : CompareTo(r);
    }

    /// <inheritdoc/>
    public int CompareTo(ISubject? other) => other is null ? 1 : id.CompareTo(other.SubjectId().ToId8());

    /// <summary>
    /// Returns null for null and whitespace unchanged. For example, "&lt;Id&gt;" gives "Id" with
    /// isAtom true, "[Id]" gives "Id" with isAtom false, and "[Id&gt;" comes back as is.
    /// </summary>
    private static string? UnwrapName(string? value, out bool isAtom)
    {
        isAtom = false;
        if (value == null) return null;
        string r = string.Copy(value);
        if (string.IsNullOrWhiteSpace(r)) return r;
        char q = '[', p = ']';
        if (r.StartsWith(q.ToString()) && r.EndsWith(p.ToString())) return r[1..^1];

        q = '<';
        p = '>';
        if (r.StartsWith(q.ToString()) && r.EndsWith(p.ToString()))
        {
            isAtom = true;
            return r[1..^1];
        }
        var i = '☢';
        if (r.Length > 0) i = Convert.ToChar(r.Substring(0, 1));
        if (i is '"' or '\'')
        {
            q = '[';
            p = ']';
            if (r.StartsWith(q.ToString()) && r.EndsWith(p.ToString()))
                return r[1..^1];
        }
        q = '<';
        p = '>';
        var b = r.EndsWith(p.ToString()) && r.StartsWith(q.ToString()) ? 1 : -1;
        if (b > 0)
            return r[1..^1];
        q = '[';
        p = ']';
        b = r.EndsWith(p.ToString()) && r.StartsWith(q.ToString()) ? 1 : -1;
        // Only one pair is removed, so "[[a]]" becomes "[a]".
        return b > 0 ? r[1..^1] : r;
    }
}
