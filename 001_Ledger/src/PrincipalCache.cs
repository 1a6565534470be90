/*
 * Indexes where a document's fields are referenced. A cache built from a program entry and a graph
 * node keeps a manifest from key strings to collections of reference positions. Refresh hands that
 * manifest to the graph node and then adds a key for each field of the node's snapshot. The static
 * IndexManifest overloads record positions for a frame's fields or for explicit ids. Caches sort
 * by the key of their identifiers.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ledger
{
    public sealed class PrincipalCache : IDocumentIndex, IComparable, IComparable<IDocumentIndex>
    {
        private readonly IProgramEntry temporalCache;

        public IProgramEntry TemporalCache
        {
            get
            {
                return temporalCache;
            }
        }

        private readonly IElement principal;

        public IElement Principal
        {
            get
            {
                return principal;
            }
        }

        private readonly IGraphNode elementCache;

        public IGraphNode ElementCache
        {
            get
            {
                return elementCache;
            }
        }

        /// <summary>
        /// Created once and never replaced, so the graph node and every caller of Manifest share
        /// this single dictionary.
        /// </summary>
        private readonly IDictionary<string, ICollection<IReferenceInfo>> manifest
            = new Dictionary<string, ICollection<IReferenceInfo>>();

        public IDictionary<string, ICollection<IReferenceInfo>> Manifest
        {
            get
            {
                return manifest;
            }
        }

        /// <summary>
        /// Only the principal is set here and the other caches stay null, so Refresh needs an
        /// instance built by the other constructor.
        /// </summary>
        public PrincipalCache(IElement principal)
        {
            this.principal = principal;
        }

        public PrincipalCache(IProgramEntry temporalCache, IGraphNode elementCache)
        {
            this.temporalCache = temporalCache;
            principal = GraphNodeElement.Get(elementCache);
            this.elementCache = elementCache;
        }

        public void Refresh()
        {
            ElementCache.Assign(Manifest);

            IndexManifest(Manifest, ElementCache.BuildSnapshot());
        }

        /// <summary>
        /// A null argument yields a stored constant. A non-null object that is not an
        /// IDocumentIndex throws, and any other value goes to the typed overload.
        /// </summary>
        public int CompareTo(object value)
        {
            if (value == null)
            {
                return EmbeddedData.ReadInt32(33484);
            }
            var other = value as IDocumentIndex;

            if (other == null)
            {
                throw new ArgumentException("Argument must implement IPrincipalCache");
            }
            return CompareTo(other);
        }

        /// <summary>
        /// Compares the Key of each side's Identifier, where each side's identifier is reached
        /// through a different holder. A null other yields a stored constant.
        /// </summary>
        public int CompareTo(IDocumentIndex other)
        {
            if (other != null)
            {
                var handle = PrincipalCachePrincipal.Invoke(this).Identifier();
                return handle.Key.CompareTo(DocumentIndexPrincipal.Get(other).Identifier().Key);
            }
            return EmbeddedData.ReadInt32(33488);
        }

        /// <summary>
        /// Adds keys made of the frame name, a dot and the formatted field identifier, then the same
        /// with the field's name, each with an empty collection and only when that key is missing. Example: a frame named Doc with an
        /// identifier formatted as X gives the key Doc.X.
        /// </summary>
        private static void IndexManifest(IDictionary<string, ICollection<IReferenceInfo>> manifest, IDocumentNode frame)
        {
            using (var latch = DocumentNodeAttributes.Get(frame).GetEnumerator())
            {
                while (latch.MoveNext())
                {
                    var handle = latch.Current;
                    var key = DocumentNodeClassId.Get(frame) + "." + IdFormatter.Convert(FieldDescriptorId.Get(handle));

                    if (!manifest.ContainsKey(key))
                    {
                        manifest.Add(key, new Collection<IReferenceInfo>());
                        var parsedKey = DocumentNodeClassId.Get(frame) + "." + FieldDescriptorName.Get(handle);

                        if (!manifest.ContainsKey(parsedKey))
                        {
                            manifest.Add(parsedKey, new Collection<IReferenceInfo>());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records one position under every field key of the frame and creates a collection on
        /// first use, so repeated calls accumulate positions without dropping earlier ones.
        /// </summary>
        internal static void IndexManifest(IDictionary<string, ICollection<IReferenceInfo>> manifest,
            IReferenceInfo position, IDocumentNode frame)
        {
            using (var latch = DocumentNodeAttributes.Get(frame).GetEnumerator())
            {
                while (latch.MoveNext())
                {
                    var handle = latch.Current;
                    var key = DocumentNodeClassId.Get(frame) + "." + IdFormatter.Convert(FieldDescriptorId.Get(handle));

                    if (manifest.ContainsKey(key))
                    {
                        manifest[key].Add(position);
                    }
                    else
                    {
                        manifest.Add(key, new Collection<IReferenceInfo>() { position });
                    }
                }
            }
        }

        /// <summary>
        /// Uses the caller's strings as keys without changing them. Example: ids a, b, a with
        /// position p leave a holding p twice and b holding p once.
        /// </summary>
        internal static void IndexManifest(IDictionary<string, ICollection<IReferenceInfo>> manifest,
            IReferenceInfo position, IEnumerable<string> ids)
        {
            using (var latch = ids.GetEnumerator())
            {
                while (latch.MoveNext())
                {
                    var id = latch.Current;

                    if (manifest.ContainsKey(id))
                    {
                        manifest[id].Add(position);
                    }
                    else
                    {
                        manifest.Add(id, new Collection<IReferenceInfo>() { position });
                    }
                }
            }
        }
    }
}
