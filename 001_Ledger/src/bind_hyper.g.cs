#nullable enable
namespace Ledger {
    public sealed class GraphSource2 : BelteRia.Bind.Interfaces.IGraph {
        private string revisionId;
        private byte[] binary;
        private BelteRia.Bind.Interfaces.IPaging paging;
        private readonly int readHash;
        private readonly string linearId8;
        private BelteRia.Bind.Interfaces.IResolver? resolver;
        public GraphSource2(string revisionId, byte[] binary, BelteRia.Bind.Interfaces.IPaging paging, int readHash = 0, string linearId8 = "IDENTITY") {
            this.revisionId = revisionId;
            this.binary = binary;
            this.paging = paging;
            this.readHash = readHash;
            this.linearId8 = linearId8;
        }
        public string RevisionId {
            get {
                return revisionId;
            }
            set {
                revisionId = value;
            }
        }
        public byte[] Binary {
            get {
                return binary;
            }
            set {
                binary = value;
            }
        }
        public BelteRia.Bind.Interfaces.IPaging Paging {
            get {
                return paging;
            }
            set {
                paging = value;
            }
        }
        public static int PcrHash {
            get {
                return EmbeddedData.ReadInt32(33096);
            }
        }
        public int ReadHash {
            get {
                return readHash;
            }
        }
        public string LinearId8 {
            get {
                return linearId8;
            }
        }
        public BelteRia.Bind.Interfaces.IResolver? Resolver {
            get {
                return resolver;
            }
            set {
                resolver = value;
            }
        }
        public T Product<T>() {
            if (resolver == null) {
                throw new System.Exception("Resolver not registered");
            }
            return resolver.Product<T>(binary, (BelteRia.Reference.Compress)EmbeddedData.ReadInt32(33100));
        }
    }
    public sealed class GroupByClause : BelteRia.Bind.Interfaces.IGroupBy {
        private BelteRia.Reference.Method method;
        private System.Collections.Generic.IEnumerable<string> subject;
        private readonly int readHash;
        private readonly string linearId8;
        public GroupByClause(BelteRia.Reference.Method method, System.Collections.Generic.IEnumerable<string> subject, int readHash = 0, string linearId8 = "IDENTITY") {
            this.method = method;
            this.subject = subject;
            this.readHash = readHash;
            this.linearId8 = linearId8;
        }
        public BelteRia.Reference.Method Method {
            get {
                return method;
            }
            set {
                method = value;
            }
        }
        public System.Collections.Generic.IEnumerable<string> Subject {
            get {
                return subject;
            }
            set {
                subject = value;
            }
        }
        public static int GroupHash {
            get {
                return EmbeddedData.ReadInt32(33104);
            }
        }
        public int ReadHash {
            get {
                return readHash;
            }
        }
        public string LinearId8 {
            get {
                return linearId8;
            }
        }
    }
}
