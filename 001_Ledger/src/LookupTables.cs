/*
 * Holds process-wide static state for the class: two mutable integer counters and twenty-one typed
 * arrays. The arrays hold readers, decoders, transforms, hash calculators and entry records. All
 * of it is private, so only code inside this partial class can reach it.
 */
namespace Ledger
{
    public static partial class LookupTables
    {
        /// <summary>
        /// Static and not readonly, so it starts at zero, any member of the class may change it,
        /// and every caller shares the one value.
        /// </summary>
        private static int firstCount;
        private static int secondCount;
        /// <summary>
        /// Readonly fixes only the array reference after type initialization, while its elements
        /// stay writable; this holds for every table below.
        /// </summary>
        private static readonly IChunkReaderEx[] entries01;
        private static readonly IUIntReader[] entries02;
        private static readonly ICheckable[] entries03;
        private static readonly LookupEntry04[] entries04;
        private static readonly IBlockTransform[] entries05;
        private static readonly IBufferReader[] entries06;
        private static readonly IByteDecoder[] entries07;
        private static readonly IFloatReader[] entries08;
        private static readonly IDoubleReader[] entries09;
        private static readonly LookupEntry10[] entries10;
        private static readonly IIntReader[] entries11;
        private static readonly IBlockReader[] entries12;
        private static readonly IUShortReader[] entries13;
        private static readonly LookupEntry14[] entries14;
        private static readonly IHashCalculator[] entries15;
        private static readonly IStringReader[] entries16;
        private static readonly ISegmentTransform[] entries17;
        private static readonly IBinaryReader[] entries18;
        private static readonly IDecoder[] entries19;
        private static readonly ITimestampReader[] entries20;
        private static readonly IChunkReader[] entries21;
    }
}
