using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Ledger;

/// <summary>
/// Type discriminator.
/// </summary>
[SuppressMessage("Design", "CA1036: Override methods on comparable types", Justification =
    "Expectation is that this is a private sealed type.")]
internal sealed class InterfaceEntry(
    string value) : ITypeRegistry2, IComparable, IComparable<ITypeRegistry2>
{
    /// <summary>
    /// Full name of the interface.
    /// </summary>
    private readonly string _key = value;

    /// <summary>
    /// Table of configurations.
    /// </summary>
    private readonly
        Dictionary<int, Type> _instances = [];

    /// <summary>
    /// Full name of the interface.
    /// </summary>
    public string Key => _key;

    /// <summary>
    /// Register type.
    /// </summary>
    /// <param name="pcr">PCR value.</param>
    /// <param name="concrete">Concrete type.</param>
    public void RegisterType(int pcr, Type concrete)
    {
        if (_instances.TryGetValue(pcr, out Type? _))
        {
            return;
        }

        _instances.Add(pcr, concrete);
    }

    /// <summary>
    /// Find type of value.
    /// </summary>
    /// <param name="pcr">PCR value.</param>
    /// <returns>Registered type or null.</returns>
    public Type? Find(int pcr)
    {
        if (_instances.TryGetValue(pcr, out Type? instance))
        {
            return instance;
        }

        return null;
    }

    /// <summary>
    /// To implement comparable interface.
    /// </summary>
    /// <param name="value">Instance of value.</param>
    /// <returns>-1, 0 or 1.</returns>
    /// <exception cref="ArgumentException"></exception>
    public int CompareTo(object? value)
    {
        if (value is not InterfaceEntry iface)
        {
            throw new ArgumentException(
                "Argument must implement InstanceType");
        }

        return CompareTo(iface);
    }

    /// <summary>
    /// To implement comparable interface.
    /// </summary>
    /// <param name="other">Instance of value.</param>
    /// <returns>-1, 0 or 1.</returns>
    public int CompareTo(ITypeRegistry2? other)
    {
        return other is not null
            ? StringComparer.Ordinal.Compare(_key, other.Key)
            : 1;
    }
}
