/*
 * Builds two sorted lists from the exported types of registered assemblies and guards them with
 * one semaphore. The first holds per-interface tables mapping a type's static PcrHash value to
 * that type. The second holds per-PcrHash tables mapping enum-typed property names to their enum
 * types. RegisterAssembly fills both lists, and the two Find overloads binary-search them with a
 * fresh probe key, returning null when nothing matches, so they find nothing until an assembly has
 * been registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Ledger;

/// <summary>
/// Registry of concrete types found by their PCR hash.
/// </summary>
public sealed class TypeRegistry2 : ITypeRegistry
{
    /// <summary>
    /// Multithread safety.
    /// </summary>
    private readonly SemaphoreSlim _monitor = new(1, 1);

    /// <summary>
    /// Table of registered assemblies.
    /// </summary>
    private readonly Dictionary<int, string> _assemblies = new();

    /// <summary>
    /// Table of type discriminators.
    /// </summary>
    private readonly List<ITypeRegistry2> _discriminators = [];

    /// <summary>
    /// Enum table.
    /// </summary>
    private readonly List<IFieldRegistry> _enumerations = [];

    /// <summary>
    /// Register the exported types of the assembly of T.
    /// </summary>
    /// <typeparam name="T">Type whose assembly is registered.</typeparam>
    public void RegisterAssembly<T>()
    {
        try
        {
            _monitor.Wait();
            // When T is assignable to the type behind EnumerableTypeProvider's handle, its generic
            // argument is used instead of T; Single throws unless T has exactly one.
            Type type = !Type.GetTypeFromHandle(EnumerableTypeProvider.GetTypeHandle())!.GetTypeInfo()
                .IsAssignableFrom(typeof(T).GetTypeInfo())
                ? typeof(T)
                : typeof(T).GetGenericArguments().Single();
            string? assembly = type.Assembly.FullName
                               ?? throw new IncidentException(
                                   IdentityFactory.Create("UXCSOQNI"),
                                   Array.Empty<string>());
            // The hash of the assembly's full name is the duplicate key, so a later call with any
            // type from the same assembly returns at 449 and changes nothing.
            int hash = ByteHelper.Hash(assembly);
            if (_assemblies.ContainsKey(hash))
            {
                return;
            }

            _assemblies.Add(hash, assembly);
            // Only exported types with a public static PcrHash property are registered, each under
            // every interface it implements that has a full name and a LinearId8 property.
            foreach (Type t in type.Assembly.GetExportedTypes())
            {
                PropertyInfo? pcrHash =
                    t.GetProperty(
                        "PcrHash",
                        BindingFlags.Public | BindingFlags.Static);
                if (pcrHash is null)
                {
                    continue;
                }

                foreach (Type iface in t.GetInterfaces())
                {
                    if (iface.FullName is null)
                    {
                        continue;
                    }

                    if (iface.GetProperty("LinearId8")
                        is null)
                    {
                        continue;
                    }

                    // The PcrHash value is cast to int at 492, which throws if the property
                    // returns another type.
                    object? value = pcrHash.GetValue(null)
                                    ?? throw new IncidentException(
                                        IdentityFactory.Create("QC3PBFWO"),
                                        Array.Empty<string>());
                    ITypeRegistry2 key = new InterfaceEntry(iface.FullName);
                    // BinarySearch returns the complement of the insertion point when the key is
                    // absent, so inserting at ~index keeps the list sorted for later searches; a
                    // present key is swapped for the stored entry so types sharing an interface
                    // share one table.
                    int index = _discriminators.BinarySearch(key);
                    if (index < 0)
                    {
                        _discriminators.Insert(~index, key);
                    }
                    else
                    {
                        key = _discriminators[index];
                    }

                    // InterfaceEntry keeps the first type registered for a PCR value, so a later
                    // type with the same PcrHash under the same interface is ignored.
                    key.RegisterType((int)value, t);
                    foreach (PropertyInfo property in
                             t.GetProperties())
                    {
                        if (!property.PropertyType.IsEnum)
                        {
                            continue;
                        }

                        // Enum properties are keyed by the PcrHash value rather than the
                        // interface, so a type with several qualifying interfaces repeats these
                        // registrations once per interface.
                        IFieldRegistry enumKey = new TypeRegistry((int)value);
                        index = _enumerations.BinarySearch(enumKey);
                        if (index < 0)
                        {
                            _enumerations.Insert(~index, enumKey);
                        }
                        else
                        {
                            enumKey = _enumerations[index];
                        }

                        enumKey.RegisterType(property.Name,
                            property.PropertyType);
                    }
                }
            }
        }
        finally
        {
            _ = _monitor.Release();
        }
    }

    /// <summary>
    /// Find type from PCR value.
    /// </summary>
    /// <param name="interface">Full name of the interface.</param>
    /// <param name="pcr">PCR value.</param>
    /// <returns>Registered type or null.</returns>
    public Type? Find(string? @interface, int pcr)
    {
        // A null interface name returns null before the semaphore is taken.
        if (@interface is null)
        {
            return null;
        }

        _monitor.Wait();
        try
        {
            // This entry is only a search probe; the matching stored entry at the found index
            // holds the registered types.
            ITypeRegistry2 key = new InterfaceEntry(@interface);
            int index = _discriminators.BinarySearch(key);
            if (index < 0)
            {
                return null;
            }

            key = _discriminators[index];
            return key.Find(pcr);
        }
        finally
        {
            _ = _monitor.Release();
        }
    }

    /// <summary>
    /// Find enum of PCR value.
    /// </summary>
    /// <param name="pcr">PCR value.</param>
    /// <param name="fieldName">Name of the enum property.</param>
    /// <returns>Enum type or null.</returns>
    public Type? Find(int pcr, string fieldName)
    {
        _monitor.Wait();
        try
        {
            // As above, a new entry built from the PCR value serves only as the probe for the
            // sorted enum list.
            IFieldRegistry key = new TypeRegistry(pcr);
            int index = _enumerations.BinarySearch(key);
            if (index < 0)
            {
                return null;
            }

            key = _enumerations[index];
            return key.Find(fieldName);
        }
        finally
        {
            _ = _monitor.Release();
        }
    }
}
