/*
 * Holds the fixed descriptions of how a record is bound to an extractor node: one class for the
 * inward direction and one for the outward. Both classes refuse a null node when they are built.
 * After that they only expose what they were given, through read-only properties. An inward link
 * carries either a where token or a filter collection and fills the other with an empty default,
 * so neither property is ever null.
 */
using System;
using System.Collections.ObjectModel;
using BelteRia.Bind.Interfaces;
using BelteRia.Bind.Silicon.Schema;

namespace Ledger
{
    
    /// <summary>
    /// Inward link that always holds both a token and filters. The constructor used decides which
    /// one is real and which one is the empty default.
    /// </summary>
    internal sealed class InwardLink : FilterLinkBase
    {
        private readonly bool _circular;
        private readonly IExtractorNode _over;
        private readonly BelteRia.Bind.Interfaces.IWhere _token;
        private readonly Collection<IAccessRecord> _filters;
        private readonly bool _modelledAsWas;
    
        /// <summary>
        /// Token-based form. Filters become FilterCollections.Empty. The circular and
        /// modelled-as-was flags are not taken from the caller but read from embedded data, and
        /// each is true when its stored value is non-zero.
        /// </summary>
        internal InwardLink(IExtractorNode over, BelteRia.Bind.Interfaces.IWhere token)
        {
    
            IExtractorNode node = over;
        
    // A null node is refused with a general Exception, not ArgumentNullException, so callers that
    // catch only ArgumentNullException will not see it.
    if (over == null) { throw new Exception("Inward expects IFeed"); }
    _over = node;
            // A null token is refused the same way, so Token is never null on this path.
            _token = token ?? throw new Exception("Inward expects IWhere");
            _filters = FilterCollections.Empty;

            _circular = EmbeddedData.ReadInt32(9384) != 0;
            _modelledAsWas = EmbeddedData.ReadInt32(9388) != 0;
        }

       
        /// <summary>
        /// Filter-based form. The caller supplies both flags directly, and the token falls back to
        /// NoWhereToken.Empty.
        /// </summary>
        internal InwardLink(IExtractorNode over, Collection<IAccessRecord> filters, bool circular, bool modelledAsWas)
        {
            IExtractorNode node = over;
        
    if (over == null) { throw new Exception("Inward expects IFeed"); }
    _over = node;
            // A null filter collection is refused here, unlike in OutwardLink, so Filters on an
            // inward link is never null.
            _filters = filters ?? throw new Exception("Inward expects Collection<IFiltration>");
            _token = NoWhereToken.Empty;
            _circular = circular;
            _modelledAsWas = modelledAsWas;
        }

        public bool Circular
        {
            get
            {
                return _circular;
            }
        }

        public IExtractorNode Over
        {
            get
            {
                return _over;
            }
        }

        
        public BelteRia.Bind.Interfaces.IWhere Token
        {
            
            get
            {
                return _token;
            }
        }

        
        public Collection<IAccessRecord> Filters
        {
            
            get
            {
                return _filters;
            }
        }

        public bool ModelledAsWas
        {
            get
            {
                return _modelledAsWas;
            }
        }
    }

    
    /// <summary>
    /// Outward link. Only the node is checked for null, so Filters and Nibbles may be null and are
    /// handed back exactly as given.
    /// </summary>
    internal sealed class OutwardLink : IFieldDescriptor3
    {
        private readonly IExtractorNode _over;
        private readonly System.Collections.Generic.IEnumerable<IAccessRecord> _filters;
        private readonly System.Collections.Generic.IEnumerable<IAccessRecord> _nibbles;
        private readonly bool _collection;
        private readonly bool _circular;
        private readonly bool _remote;
        private readonly bool _modelledAsWas;

        public OutwardLink(IExtractorNode over, System.Collections.Generic.IEnumerable<IAccessRecord> filters, System.Collections.Generic.IEnumerable<IAccessRecord> nibbles, bool collection, bool circular, bool remote, bool modelledAsWas)
        {
            IExtractorNode node = over;
        
    if (over == null) { throw new Exception("Outward expects IFeed"); }
    _over = node;
            // Both sequences are kept as passed in, not materialised, so a lazy sequence is
            // evaluated again on each enumeration, and later changes to the caller's collection
            // show through the properties.
            _filters = filters;
            _nibbles = nibbles;
            _collection = collection;
            _circular = circular;
            _remote = remote;
            _modelledAsWas = modelledAsWas;
        }

        public IExtractorNode Over
        {
            get
            {
                return _over;
            }
        }

        public System.Collections.Generic.IEnumerable<IAccessRecord> Filters
        {
            get
            {
                return _filters;
            }
        }

        public System.Collections.Generic.IEnumerable<IAccessRecord> Nibbles
        {
            get
            {
                return _nibbles;
            }
        }

        public bool Collection
        {
            get
            {
                return _collection;
            }
        }

        public bool Circular
        {
            get
            {
                return _circular;
            }
        }

        public bool Remote
        {
            get
            {
                return _remote;
            }
        }

        public bool ModelledAsWas
        {
            get
            {
                return _modelledAsWas;
            }
        }
    }
}
