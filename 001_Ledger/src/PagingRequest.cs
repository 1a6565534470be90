/*
 * Carries one paging query. It holds page, of, count and from numbers, which the constructor sets
 * and which stay settable afterwards, plus a read hash and an identifier string fixed at
 * construction.
 */
#nullable disable

using BelteRia.Bind.Interfaces;

namespace Ledger
{
    public sealed class PagingRequest : IPaging
    {
        /// <summary>
        /// Reads the stored value on every access instead of caching it.
        /// </summary>
        public static int PcrHash { get { return EmbeddedData.ReadInt32(33480); } }

        private int page;

        public int Page
        {
            get
            {
                return page;
            }
            set
            {
                page = value;
            }
        }

        private int of;

        public int Of
        {
            get
            {
                return of;
            }
            set
            {
                of = value;
            }
        }

        private int count;

        public int Count
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
            }
        }

        private int from;

        public int From
        {
            get
            {
                return from;
            }
            set
            {
                from = value;
            }
        }

        private readonly int readHash;

        public int ReadHash
        {
            get
            {
                return readHash;
            }
        }

        private readonly string linearId8;

        public string LinearId8
        {
            get
            {
                return linearId8;
            }
        }

        /// <summary>
        /// Values are stored without checks, so zero or negative numbers pass through unchanged.
        /// readHash defaults to 0 and linearId8 to "IDENTITY".
        /// </summary>
        public PagingRequest(int page, int of, int count, int from, int readHash = 0, string linearId8 = "IDENTITY")
        {
            Page = page;
            Of = of;
            Count = count;
            From = from;
            this.readHash = readHash;
            this.linearId8 = linearId8;
        }
    }
}
