/*
 * Immutable pair of a read hash and a text identifier, fixed by the constructor; omitted arguments
 * give 0 and "IDENTITY".
 */
namespace Ledger
{
    public sealed class PcrReadRecord : IHashedEntity
    {
        private readonly int readHash;
        private readonly string linearId8;
        public PcrReadRecord(int readHash = 0, string linearId8 = "IDENTITY")
        {
            this.readHash = readHash;
            this.linearId8 = linearId8;
        }

        /// <summary>
        /// Static and expression-bodied, so it is never cached: every access calls ReadInt32 again.
        /// </summary>
        public static int PcrHash => EmbeddedData.ReadInt32(24980);
        public int ReadHash => readHash;
        public string LinearId8 => linearId8;
    }

}
