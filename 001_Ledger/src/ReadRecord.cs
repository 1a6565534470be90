/*
 * Holds a changeable tag and value together with a read hash and linear id that are fixed at
 * construction and default to 0 and the "IDENTITY" placeholder.
 */
namespace Ledger
{
    using System.Runtime.CompilerServices;

    public sealed class ReadRecord : ITagPair
    {
        #region also implements

        string tag;
        string value;
        readonly string linearId8;
        readonly int readHash;

        public ReadRecord(string tag, string value, int readHash = 0, string linearId8 = "IDENTITY")
        {
            Tag = tag;
            Value = value;

            this.readHash = readHash;
            this.linearId8 = linearId8;
        }

        public string Tag { get => tag; set => tag = value; }
        public string Value { get => value; set => this.value = value; }

        /// <summary>
        /// Read from embedded data on every access and shared by all instances rather than stored
        /// per record.
        /// </summary>
        public static int Marker => EmbeddedData.ReadInt32(11936);

        public int ReadHash => readHash;
        public string LinearId8 => linearId8;

        #endregion also implements
    }
}
