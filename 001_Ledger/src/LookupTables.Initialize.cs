/*
 * Builds twenty-one static lookup tables once, from integers read out of embedded data at fixed
 * offsets. Every table is created first. A shared pass then gives tables 01 through 20 a default
 * value in each slot. Ranged loops and single-index writes follow and lay specific values over
 * those defaults. Each write replaces what the slot held, so the order of the statements decides
 * the final content of any slot that is touched more than once.
 */
namespace Ledger;

public static partial class LookupTables {
    /// <summary>
    /// Runs once, before the first access to any LookupTables member. If any read or index here
    /// throws, the runtime wraps the error in a TypeInitializationException, and the class stays
    /// unusable for the rest of the process.
    /// </summary>
    static LookupTables() {
        // All tables are created before any loop runs because the loops below write into several
        // tables at the same index. The size passed to each factory bounds the indexes that every
        // later write may use.
        entries01 = ChunkReaderExTable.Create(EmbeddedData.ReadInt32(21744));
        entries02 = UIntReaderTable.Create(EmbeddedData.ReadInt32(21748));
        entries03 = CheckableTable.Create(EmbeddedData.ReadInt32(21752));
        entries04 = LookupEntry04Table.Create(EmbeddedData.ReadInt32(21756));
        entries05 = BlockTransformTable.Create(EmbeddedData.ReadInt32(21760));
        entries06 = BufferReaderTable.Create(EmbeddedData.ReadInt32(21764));
        entries07 = ByteDecoderTable.Create(EmbeddedData.ReadInt32(21768));
        entries08 = FloatReaderTable.Create(EmbeddedData.ReadInt32(21772));
        entries09 = DoubleReaderTable.Create(EmbeddedData.ReadInt32(21776));
        entries10 = LookupEntry10Table.Create(EmbeddedData.ReadInt32(21780));
        entries11 = IntReaderTable.Create(EmbeddedData.ReadInt32(21784));
        entries12 = BlockReaderTable.Create(EmbeddedData.ReadInt32(21788));
        entries13 = UShortReaderTable.Create(EmbeddedData.ReadInt32(21792));
        entries14 = LookupEntry14Table.Create(EmbeddedData.ReadInt32(21796));
        entries15 = HashCalculatorTable.Create(EmbeddedData.ReadInt32(21800));
        entries16 = StringReaderTable.Create(EmbeddedData.ReadInt32(21804));
        entries17 = SegmentTransformTable.Create(EmbeddedData.ReadInt32(21808));
        entries18 = BinaryReaderTable.Create(EmbeddedData.ReadInt32(21812));
        entries19 = DecoderTable.Create(EmbeddedData.ReadInt32(21816));
        entries20 = TimestampReaderTable.Create(EmbeddedData.ReadInt32(21820));
        entries21 = ChunkReaderTable.Create(EmbeddedData.ReadInt32(21824));
        // Default pass. The start, step and bound are read from three consecutive offsets in the
        // order start, step, bound, and the bound is read again on every test. This is the only
        // loop with an exclusive bound, so start 0, step 1 and bound 4 fill slots 0 through 3. The
        // step must be positive for the loop to end.
        for (int i = EmbeddedData.ReadInt32(21828); (i < EmbeddedData.ReadInt32(21836)); i = (i + EmbeddedData.ReadInt32(21832))) {
            // entries21 is not part of this pass. Its slots get values only from the ranges and
            // single writes further down.
            entries01[i] = NoMapHeaderDefault.Value;
            entries02[i] = NoArrayHeaderDefault.Value;
            entries03[i] = NoBooleanDefault.Value;
            entries04[i] = NoByteDefault.Value;
            entries05[i] = BlockTransformNoBinaryDefault.Value;
            entries06[i] = BufferReaderNoBinaryDefault.Value;
            entries07[i] = NoSByteDefault.Value;
            entries08[i] = NoFloatDefault.Value;
            entries09[i] = NoDoubleDefault.Value;
            entries10[i] = NoInt16Default.Value;
            entries11[i] = NoInt32Default.Value;
            entries12[i] = NoInt64Default.Value;
            entries13[i] = NoUInt16Default.Value;
            entries14[i] = NoUInt32Default.Value;
            entries15[i] = NoUInt64Default.Value;
            entries16[i] = StringReaderNoStringDefault.Value;
            entries17[i] = SegmentTransformNoStringDefault.Value;
            entries18[i] = NoExtensionDefault.Value;
            entries19[i] = NoExtensionHeaderDefault.Value;
            entries20[i] = NoTimestampDefault.Value;
        }
        // This range overrides the defaults in seven tables. Unlike the default pass, its bound is
        // inclusive, so start 2, step 1 and bound 4 rewrite slots 2, 3 and 4.
        for (int i = EmbeddedData.ReadInt32(21840); (i <= EmbeddedData.ReadInt32(21848)); i = (i + EmbeddedData.ReadInt32(21844))) {
            // Within one iteration each write goes to a different table, so the order of these
            // lines does not change the result.
            entries07[i] = NegativeFixIntAsSByte.Value;
            entries10[i] = NegativeFixIntAsShort.Value;
            entries11[i] = NegativeFixIntAsInt.Value;
            entries12[i] = NegativeFixIntAsLong.Value;
            entries08[i] = NegativeFixIntAsFloat.Value;
            entries09[i] = NegativeFixIntAsDouble.Value;
            entries21[i] = Token1Byte.Value;
        }
        // This range adds entries04 and entries13 through entries15 to the tables of the previous
        // range. Where the two ranges overlap, this one wins because it runs later.
        for (int i = EmbeddedData.ReadInt32(21852); (i <= EmbeddedData.ReadInt32(21860)); i = (i + EmbeddedData.ReadInt32(21856))) {
            entries04[i] = PositiveFixIntAsByte.Value;
            // entries07 and entries21 get the same values here as in the previous range, NegativeFixIntAsSByte
            // and Token1Byte, so only the other tables differ between the two ranges.
            entries07[i] = NegativeFixIntAsSByte.Value;
            entries10[i] = PositiveFixIntAsShort.Value;
            entries11[i] = PositiveFixIntAsInt.Value;
            entries12[i] = PositiveFixIntAsLong.Value;
            entries13[i] = PositiveFixIntAsUShort.Value;
            entries14[i] = PositiveFixIntAsUInt.Value;
            entries15[i] = PositiveFixIntAsULong.Value;
            entries08[i] = PositiveFixIntAsFloat.Value;
            entries09[i] = PositiveFixIntAsDouble.Value;
            entries21[i] = Token1Byte.Value;
        }
        // Single-index writes run after the ranges above, so each one replaces whatever default or
        // ranged value its slot held. If two writes read the same index, the later value stays.
        entries04[EmbeddedData.ReadInt32(21864)] = UInt8AsByte.Value;
        entries07[EmbeddedData.ReadInt32(21868)] = Int8AsSByte.Value;
        entries10[EmbeddedData.ReadInt32(21872)] = UInt8AsShort.Value;
        entries10[EmbeddedData.ReadInt32(21876)] = UInt16AsShort.Value;
        entries10[EmbeddedData.ReadInt32(21880)] = Int8AsShort.Value;
        entries10[EmbeddedData.ReadInt32(21884)] = Int16AsShort.Value;
        entries11[EmbeddedData.ReadInt32(21888)] = UInt8AsInt.Value;
        entries11[EmbeddedData.ReadInt32(21892)] = UInt16AsInt.Value;
        entries11[EmbeddedData.ReadInt32(21896)] = UInt32AsInt.Value;
        entries11[EmbeddedData.ReadInt32(21900)] = Int8AsInt.Value;
        entries11[EmbeddedData.ReadInt32(21904)] = Int16AsInt.Value;
        entries11[EmbeddedData.ReadInt32(21908)] = Int32AsInt.Value;
        entries12[EmbeddedData.ReadInt32(21912)] = UInt8AsLong.Value;
        entries12[EmbeddedData.ReadInt32(21916)] = UInt16AsLong.Value;
        entries12[EmbeddedData.ReadInt32(21920)] = UInt32AsLong.Value;
        entries12[EmbeddedData.ReadInt32(21924)] = UInt64AsLong.Value;
        entries12[EmbeddedData.ReadInt32(21928)] = Int8AsLong.Value;
        entries12[EmbeddedData.ReadInt32(21932)] = Int16AsLong.Value;
        entries12[EmbeddedData.ReadInt32(21936)] = Int32AsLong.Value;
        entries12[EmbeddedData.ReadInt32(21940)] = Int64AsLong.Value;
        entries13[EmbeddedData.ReadInt32(21944)] = UInt8AsUShort.Value;
        entries13[EmbeddedData.ReadInt32(21948)] = UInt16AsUShort.Value;
        entries14[EmbeddedData.ReadInt32(21952)] = UInt8AsUInt.Value;
        entries14[EmbeddedData.ReadInt32(21956)] = UInt16AsUInt.Value;
        entries14[EmbeddedData.ReadInt32(21960)] = UInt32AsUInt.Value;
        entries15[EmbeddedData.ReadInt32(21964)] = UInt8AsULong.Value;
        entries15[EmbeddedData.ReadInt32(21968)] = UInt16AsULong.Value;
        entries15[EmbeddedData.ReadInt32(21972)] = UInt32AsULong.Value;
        entries15[EmbeddedData.ReadInt32(21976)] = UInt64AsULong.Value;
        entries08[EmbeddedData.ReadInt32(21980)] = UInt8AsFloat.Value;
        entries08[EmbeddedData.ReadInt32(21984)] = UInt16AsFloat.Value;
        entries08[EmbeddedData.ReadInt32(21988)] = UInt32AsFloat.Value;
        entries08[EmbeddedData.ReadInt32(21992)] = UInt64AsFloat.Value;
        entries08[EmbeddedData.ReadInt32(21996)] = Int8AsFloat.Value;
        entries08[EmbeddedData.ReadInt32(22000)] = Int16AsFloat.Value;
        entries08[EmbeddedData.ReadInt32(22004)] = Int32AsFloat.Value;
        entries08[EmbeddedData.ReadInt32(22008)] = Int64AsFloat.Value;
        entries08[EmbeddedData.ReadInt32(22012)] = Float32AsFloat.Value;
        entries09[EmbeddedData.ReadInt32(22016)] = UInt8AsDouble.Value;
        entries09[EmbeddedData.ReadInt32(22020)] = UInt16AsDouble.Value;
        entries09[EmbeddedData.ReadInt32(22024)] = UInt32AsDouble.Value;
        entries09[EmbeddedData.ReadInt32(22028)] = UInt64AsDouble.Value;
        entries09[EmbeddedData.ReadInt32(22032)] = Int8AsDouble.Value;
        entries09[EmbeddedData.ReadInt32(22036)] = Int16AsDouble.Value;
        entries09[EmbeddedData.ReadInt32(22040)] = Int32AsDouble.Value;
        entries09[EmbeddedData.ReadInt32(22044)] = Int64AsDouble.Value;
        entries09[EmbeddedData.ReadInt32(22048)] = Float32AsDouble.Value;
        entries09[EmbeddedData.ReadInt32(22052)] = Float64AsDouble.Value;
        // entries21 gets Token2Bytes through Token9Bytes here and then the same values again at further
        // offsets, so several slots share each value. The last two writes repeat only Token5Bytes and
        // Token9Bytes.
        entries21[EmbeddedData.ReadInt32(22056)] = Token2Bytes.Value;
        entries21[EmbeddedData.ReadInt32(22060)] = Token3Bytes.Value;
        entries21[EmbeddedData.ReadInt32(22064)] = Token5Bytes.Value;
        entries21[EmbeddedData.ReadInt32(22068)] = Token9Bytes.Value;
        entries21[EmbeddedData.ReadInt32(22072)] = Token2Bytes.Value;
        entries21[EmbeddedData.ReadInt32(22076)] = Token3Bytes.Value;
        entries21[EmbeddedData.ReadInt32(22080)] = Token5Bytes.Value;
        entries21[EmbeddedData.ReadInt32(22084)] = Token9Bytes.Value;
        entries21[EmbeddedData.ReadInt32(22088)] = Token5Bytes.Value;
        entries21[EmbeddedData.ReadInt32(22092)] = Token9Bytes.Value;
        // This range runs after the single writes above. If it covers any of those slots in
        // entries21, it resets them to Token1Byte.
        for (int i = EmbeddedData.ReadInt32(22096); (i <= EmbeddedData.ReadInt32(22104)); i = (i + EmbeddedData.ReadInt32(22100))) {
            entries01[i] = FixMapCount.Value;
            entries21[i] = Token1Byte.Value;
        }
        // These writes follow the range, so at their two indexes they replace the range's FixMapCount
        // in entries01.
        entries01[EmbeddedData.ReadInt32(22108)] = Map16Count.Value;
        entries01[EmbeddedData.ReadInt32(22112)] = Map32Count.Value;
        entries21[EmbeddedData.ReadInt32(22116)] = Map16Or32Header.Value;
        entries21[EmbeddedData.ReadInt32(22120)] = Map16Or32Header.Value;
        // This block has the same shape as the entries01 block: a range fills entries02 and resets
        // entries21 to Token1Byte, and then two single writes override each table.
        for (int i = EmbeddedData.ReadInt32(22124); (i <= EmbeddedData.ReadInt32(22132)); i = (i + EmbeddedData.ReadInt32(22128))) {
            entries02[i] = FixArrayCount.Value;
            entries21[i] = Token1Byte.Value;
        }
        entries02[EmbeddedData.ReadInt32(22136)] = Array16Count.Value;
        entries02[EmbeddedData.ReadInt32(22140)] = Array32Count.Value;
        entries21[EmbeddedData.ReadInt32(22144)] = Array16Or32Header.Value;
        entries21[EmbeddedData.ReadInt32(22148)] = Array16Or32Header.Value;
        // entries16, entries17 and entries21 share this range. Here entries21 gets FixStrChunk rather
        // than Token1Byte.
        for (int i = EmbeddedData.ReadInt32(22152); (i <= EmbeddedData.ReadInt32(22160)); i = (i + EmbeddedData.ReadInt32(22156))) {
            entries16[i] = FixStrAsUTF8.Value;
            entries17[i] = FixStrUTF8View.Value;
            entries21[i] = FixStrChunk.Value;
        }
        // Three single overrides each for entries16, entries17 and entries21 follow this range.
        // After them come one more value each for entries16 and entries17.
        entries16[EmbeddedData.ReadInt32(22164)] = Str8AsUTF8.Value;
        entries16[EmbeddedData.ReadInt32(22168)] = Str16AsUTF8.Value;
        entries16[EmbeddedData.ReadInt32(22172)] = Str32AsUTF8.Value;
        entries17[EmbeddedData.ReadInt32(22176)] = Str8UTF8View.Value;
        entries17[EmbeddedData.ReadInt32(22180)] = Str16UTF8View.Value;
        entries17[EmbeddedData.ReadInt32(22184)] = Str32UTF8View.Value;
        entries21[EmbeddedData.ReadInt32(22188)] = Str8Chunk.Value;
        entries21[EmbeddedData.ReadInt32(22192)] = Str16Chunk.Value;
        entries21[EmbeddedData.ReadInt32(22196)] = Str32Chunk.Value;
        entries16[EmbeddedData.ReadInt32(22200)] = NilAsNullString.Value;
        entries17[EmbeddedData.ReadInt32(22204)] = SegmentTransformNilAsEmptyView.Value;
        // entries05, entries06 and entries03 get their first specific values here, with entries21
        // set to Token1Byte at positions in between. As before, each write replaces the default from
        // the first pass.
        entries05[EmbeddedData.ReadInt32(22208)] = NilAsNullBytes.Value;
        entries06[EmbeddedData.ReadInt32(22212)] = BufferReaderNilAsEmptyView.Value;
        entries21[EmbeddedData.ReadInt32(22216)] = Token1Byte.Value;
        entries03[EmbeddedData.ReadInt32(22220)] = FalseCode.Value;
        entries03[EmbeddedData.ReadInt32(22224)] = TrueCode.Value;
        entries21[EmbeddedData.ReadInt32(22228)] = Token1Byte.Value;
        entries21[EmbeddedData.ReadInt32(22232)] = Token1Byte.Value;
        entries05[EmbeddedData.ReadInt32(22236)] = Bin8Copy.Value;
        entries05[EmbeddedData.ReadInt32(22240)] = Bin16Copy.Value;
        entries05[EmbeddedData.ReadInt32(22244)] = Bin32Copy.Value;
        entries06[EmbeddedData.ReadInt32(22248)] = Bin8View.Value;
        entries06[EmbeddedData.ReadInt32(22252)] = Bin16View.Value;
        entries06[EmbeddedData.ReadInt32(22256)] = Bin32View.Value;
        entries21[EmbeddedData.ReadInt32(22260)] = Bin8Chunk.Value;
        entries21[EmbeddedData.ReadInt32(22264)] = Bin16Chunk.Value;
        entries21[EmbeddedData.ReadInt32(22268)] = Bin32Chunk.Value;
        // entries18 and entries19 each get eight single values and no range, so every slot not
        // named here keeps its default from the first pass.
        entries18[EmbeddedData.ReadInt32(22272)] = FixExt1Data.Value;
        entries18[EmbeddedData.ReadInt32(22276)] = FixExt2Data.Value;
        entries18[EmbeddedData.ReadInt32(22280)] = FixExt4Data.Value;
        entries18[EmbeddedData.ReadInt32(22284)] = FixExt8Data.Value;
        entries18[EmbeddedData.ReadInt32(22288)] = FixExt16Data.Value;
        entries18[EmbeddedData.ReadInt32(22292)] = Ext8Data.Value;
        entries18[EmbeddedData.ReadInt32(22296)] = Ext16Data.Value;
        entries18[EmbeddedData.ReadInt32(22300)] = Ext32Data.Value;
        entries19[EmbeddedData.ReadInt32(22304)] = FixExt1Header.Value;
        entries19[EmbeddedData.ReadInt32(22308)] = FixExt2Header.Value;
        entries19[EmbeddedData.ReadInt32(22312)] = FixExt4Header.Value;
        entries19[EmbeddedData.ReadInt32(22316)] = FixExt8Header.Value;
        entries19[EmbeddedData.ReadInt32(22320)] = FixExt16Header.Value;
        entries19[EmbeddedData.ReadInt32(22324)] = Ext8Header.Value;
        entries19[EmbeddedData.ReadInt32(22328)] = Ext16Header.Value;
        entries19[EmbeddedData.ReadInt32(22332)] = Ext32Header.Value;
        // These are the last writes to entries21, so they take precedence over every earlier range
        // or single write that reached the same index.
        entries21[EmbeddedData.ReadInt32(22336)] = Token3Bytes.Value;
        entries21[EmbeddedData.ReadInt32(22340)] = FixExt2Chunk.Value;
        entries21[EmbeddedData.ReadInt32(22344)] = FixExt4Chunk.Value;
        entries21[EmbeddedData.ReadInt32(22348)] = FixExt8Chunk.Value;
        entries21[EmbeddedData.ReadInt32(22352)] = FixExt16Chunk.Value;
        entries21[EmbeddedData.ReadInt32(22356)] = Ext8Chunk.Value;
        entries21[EmbeddedData.ReadInt32(22360)] = Ext16Chunk.Value;
        entries21[EmbeddedData.ReadInt32(22364)] = Ext32Chunk.Value;
        // entries20 gets its only specific values at the very end. Its other slots keep the
        // default from the first pass.
        entries20[EmbeddedData.ReadInt32(22368)] = Timestamp32.Value;
        entries20[EmbeddedData.ReadInt32(22372)] = Timestamp64.Value;
        entries20[EmbeddedData.ReadInt32(22376)] = Timestamp96.Value;
    }
}
