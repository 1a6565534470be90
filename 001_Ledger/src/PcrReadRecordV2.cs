/*
 * Same shape as PcrReadRecord but implements IHashedObject; values are fixed at construction,
 * defaulting to 0 and "IDENTITY".
 */
namespace Ledger
{
    public sealed class PcrReadRecordV2 : IHashedObject
    {
        private readonly int readHash;
        private readonly string linearId8;
        public PcrReadRecordV2(int readHash = 0, string linearId8 = "IDENTITY")
        {
            this.readHash = readHash;
            this.linearId8 = linearId8;
        }

        /// <summary>
        /// Shared by all instances and re-read on each access; it reads a different offset than
        /// PcrReadRecord.
        /// </summary>
        public static int PcrHash => EmbeddedData.ReadInt32(24984);
        public int ReadHash => readHash;
        public string LinearId8 => linearId8;
    }

}
