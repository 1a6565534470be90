/*
 * Builds and queries a sorted registry of remote method descriptors. The constructor passes the
 * seven descriptors from Methods to Append, which places each one at its binary-search insertion
 * point so the list stays ordered. Find then binary-searches that same list with a probe
 * descriptor built from a hash alone. Each descriptor carries key bytes combined from a base
 * identifier, an operation identifier and a scope identifier.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger
{
    public sealed class MethodRegistry : IContractCollection
    {
        /// <summary>
        /// Both Append and Find binary-search this list, so it must stay in the descriptors' sort
        /// order, and entries should enter only through Append.
        /// </summary>
        private readonly List<IMethodDescriptor> registry = new();

        public MethodRegistry()
        {
            Append(Methods());
        }

        /// <summary>
        /// Merges descriptors one at a time into ordered positions, so callers may supply them in
        /// any order.
        /// </summary>
        public void Append(IEnumerable<IMethodDescriptor> methods)
        {
            using (var en = methods.GetEnumerator())
            {
                while (en.MoveNext())
                {
                    var addend = en.Current;

                    var probeIndex = registry.BinarySearch(addend);

                    // List.BinarySearch returns the bitwise complement of the insertion point when
                    // no equal entry exists. Results below the stored bound are treated that way,
                    // and any other result leaves the list unchanged. Example: a result of -3
                    // gives ~(-3) = 2, which inserts the entry before the element now at index 2.
                    if (probeIndex < EmbeddedData.ReadInt32(33404))
                    {
                        registry.Insert(~probeIndex, addend);
                    }
                }
            }
        }

        /// <summary>
        /// Runs in O(log n) time. It returns null when the search result falls below the stored
        /// bound, and otherwise returns the entry at the found index.
        /// </summary>
        public IMethodDescriptor Find(int pmrHash)
        {
            // A descriptor holding only the hash serves as the search key for the descriptors' own
            // comparison.
            var search0 = new MethodDescriptor(pmrHash);

            var probeIndex = registry.BinarySearch(search0);

            if (probeIndex < EmbeddedData.ReadInt32(33408))
            {
                return null;
            }

            return registry[probeIndex];
        }

        /// <summary>
        /// Builds the fixed descriptor set. Read, write, deposit, invoke, ping and code share the
        /// bind base and scope identifiers, while contract uses the transact pair.
        /// </summary>
        private static IEnumerable<IMethodDescriptor> Methods()
        {
            // Only the base identifier comes from the constructor; the others are filled in place
            // through Id8Assigner by reference.
            var bindBase = new ShortId("BINDBASE");
            var bindScope = default(ShortId);
            Id8Assigner.Invoke(ref bindScope, "P9S9748Y");
            var transactBase = default(ShortId);
            Id8Assigner.Invoke(ref transactBase, "TRANSACT");
            var transactScope = default(ShortId);
            Id8Assigner.Invoke(ref transactScope, "QQPEMTE9");
            var readId = default(ShortId);
            Id8Assigner.Invoke(ref readId, "UWNX40IS");
            var writeId = default(ShortId);
            Id8Assigner.Invoke(ref writeId, "UGWTV2GL");
            var depositId = default(ShortId);
            Id8Assigner.Invoke(ref depositId, "I3YSAOPD");
            var contractId = default(ShortId);
            Id8Assigner.Invoke(ref contractId, "WNAHOZQS");
            var invokeId = default(ShortId);
            Id8Assigner.Invoke(ref invokeId, "ZRDZ83Y4");
            var pingId = default(ShortId);
            Id8Assigner.Invoke(ref pingId, "UB037OJ2");
            var codeId = default(ShortId);
            Id8Assigner.Invoke(ref codeId, "N4ME0HCU");

            // Each key is combined from the converted base, operation and scope identifiers, in
            // that order.
            var pmrIn = ByteHelper.Combine(IdentityConverter.Convert(bindBase), IdentityConverter.Convert(readId), IdentityConverter.Convert(bindScope));
            var pmrUp = ByteHelper.Combine(IdentityConverter.Convert(bindBase), IdentityConverter.Convert(writeId), IdentityConverter.Convert(bindScope));
            var pmrTr = ByteHelper.Combine(IdentityConverter.Convert(bindBase), IdentityConverter.Convert(depositId), IdentityConverter.Convert(bindScope));
            var pmrEx = ByteHelper.Combine(IdentityConverter.Convert(transactBase), IdentityConverter.Convert(contractId), IdentityConverter.Convert(transactScope));
            var pmrIo = ByteHelper.Combine(IdentityConverter.Convert(bindBase), IdentityConverter.Convert(invokeId), IdentityConverter.Convert(bindScope));
            var pmrCh = ByteHelper.Combine(IdentityConverter.Convert(bindBase), IdentityConverter.Convert(pingId), IdentityConverter.Convert(bindScope));
            var pmrMap = ByteHelper.Combine(IdentityConverter.Convert(bindBase), IdentityConverter.Convert(codeId), IdentityConverter.Convert(bindScope));

            new Collection<IFieldDescriptor4>().Add(new FieldDescriptor(ByteHelper.Hash(BitConverter.GetBytes(IdentityConverter.Convert(new ShortId("VY9Z4X97")))), "VY9Z4X97", EmbeddedData.ReadInt32(33412), (Primitive) (byte) EmbeddedData.ReadInt32(33416), "LinearId8", (Collective) (byte) EmbeddedData.ReadInt32(33420), EmbeddedData.ReadInt32(33424) != 0, (OrphanKind) (byte) EmbeddedData.ReadInt32(33428), EmbeddedData.ReadInt32(33432), (Cardinality) (byte) EmbeddedData.ReadInt32(33436), null, EmbeddedData.ReadInt32(33440), "IDENTITY"));

            // Each descriptor receives the formatted identifiers, its combined key, a display
            // name, two empty field collections and a stored integer, with "IDENTITY" as the last
            // argument.
            var readMethod = new MethodDescriptor(IdFormatter.Convert(bindBase), IdFormatter.Convert(readId), IdFormatter.Convert(bindScope), pmrIn, "ReadApi", new Collection<IFieldDescriptor4>(), new Collection<IFieldDescriptor4>(), EmbeddedData.ReadInt32(33444), "IDENTITY");
            var writeMethod = new MethodDescriptor(IdFormatter.Convert(bindBase), IdFormatter.Convert(writeId), IdFormatter.Convert(bindScope), pmrUp, "WriteApi", new Collection<IFieldDescriptor4>(), new Collection<IFieldDescriptor4>(), EmbeddedData.ReadInt32(33448), "IDENTITY");
            var depositMethod = new MethodDescriptor(IdFormatter.Convert(bindBase), IdFormatter.Convert(depositId), IdFormatter.Convert(bindScope), pmrTr, "DepositApi", new Collection<IFieldDescriptor4>(), new Collection<IFieldDescriptor4>(), EmbeddedData.ReadInt32(33452), "IDENTITY");
            var contractMethod = new MethodDescriptor(IdFormatter.Convert(transactBase), IdFormatter.Convert(contractId), IdFormatter.Convert(transactScope), pmrEx, "ContractApi", new Collection<IFieldDescriptor4>(), new Collection<IFieldDescriptor4>(), EmbeddedData.ReadInt32(33456), "IDENTITY");
            var invokeMethod = new MethodDescriptor(IdFormatter.Convert(bindBase), IdFormatter.Convert(invokeId), IdFormatter.Convert(bindScope), pmrIo, "InvokeApi", new Collection<IFieldDescriptor4>(), new Collection<IFieldDescriptor4>(), EmbeddedData.ReadInt32(33460), "IDENTITY");
            var pingMethod = new MethodDescriptor(IdFormatter.Convert(bindBase), IdFormatter.Convert(pingId), IdFormatter.Convert(bindScope), pmrCh, "PingApi", new Collection<IFieldDescriptor4>(), new Collection<IFieldDescriptor4>(), EmbeddedData.ReadInt32(33464), "IDENTITY");
            var codeMethod = new MethodDescriptor(IdFormatter.Convert(bindBase), IdFormatter.Convert(codeId), IdFormatter.Convert(bindScope), pmrMap, "CodeApi", new Collection<IFieldDescriptor4>(), new Collection<IFieldDescriptor4>(), EmbeddedData.ReadInt32(33468), "IDENTITY");

            // The order here has no effect on lookups, because Append sorts the entries as it
            // inserts them.
            return new Collection<IMethodDescriptor>() { readMethod, writeMethod, depositMethod, contractMethod, invokeMethod, pingMethod, codeMethod };
        }
    }
}
