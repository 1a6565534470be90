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
        entries01 = TableFactory01.Create(EmbeddedData.ReadInt32(21744));
        entries02 = TableFactory02.Create(EmbeddedData.ReadInt32(21748));
        entries03 = TableFactory03.Create(EmbeddedData.ReadInt32(21752));
        entries04 = TableFactory04.Create(EmbeddedData.ReadInt32(21756));
        entries05 = TableFactory05.Create(EmbeddedData.ReadInt32(21760));
        entries06 = TableFactory06.Create(EmbeddedData.ReadInt32(21764));
        entries07 = TableFactory07.Create(EmbeddedData.ReadInt32(21768));
        entries08 = TableFactory08.Create(EmbeddedData.ReadInt32(21772));
        entries09 = TableFactory09.Create(EmbeddedData.ReadInt32(21776));
        entries10 = TableFactory10.Create(EmbeddedData.ReadInt32(21780));
        entries11 = TableFactory11.Create(EmbeddedData.ReadInt32(21784));
        entries12 = TableFactory12.Create(EmbeddedData.ReadInt32(21788));
        entries13 = TableFactory13.Create(EmbeddedData.ReadInt32(21792));
        entries14 = TableFactory14.Create(EmbeddedData.ReadInt32(21796));
        entries15 = TableFactory15.Create(EmbeddedData.ReadInt32(21800));
        entries16 = TableFactory16.Create(EmbeddedData.ReadInt32(21804));
        entries17 = TableFactory17.Create(EmbeddedData.ReadInt32(21808));
        entries18 = TableFactory18.Create(EmbeddedData.ReadInt32(21812));
        entries19 = TableFactory19.Create(EmbeddedData.ReadInt32(21816));
        entries20 = TableFactory20.Create(EmbeddedData.ReadInt32(21820));
        entries21 = TableFactory21.Create(EmbeddedData.ReadInt32(21824));
        // Default pass. The start, step and bound are read from three consecutive offsets in the
        // order start, step, bound, and the bound is read again on every test. This is the only
        // loop with an exclusive bound, so start 0, step 1 and bound 4 fill slots 0 through 3. The
        // step must be positive for the loop to end.
        for (int i = EmbeddedData.ReadInt32(21828); (i < EmbeddedData.ReadInt32(21836)); i = (i + EmbeddedData.ReadInt32(21832))) {
            // entries21 is not part of this pass. Its slots get values only from the ranges and
            // single writes further down.
            entries01[i] = Value001.Value;
            entries02[i] = Value002.Value;
            entries03[i] = Value003.Value;
            entries04[i] = Value004.Value;
            entries05[i] = Value005.Value;
            entries06[i] = Value006.Value;
            entries07[i] = Value007.Value;
            entries08[i] = Value008.Value;
            entries09[i] = Value009.Value;
            entries10[i] = Value010.Value;
            entries11[i] = Value011.Value;
            entries12[i] = Value012.Value;
            entries13[i] = Value013.Value;
            entries14[i] = Value014.Value;
            entries15[i] = Value015.Value;
            entries16[i] = Value016.Value;
            entries17[i] = Value017.Value;
            entries18[i] = Value018.Value;
            entries19[i] = Value019.Value;
            entries20[i] = Value020.Value;
        }
        // This range overrides the defaults in seven tables. Unlike the default pass, its bound is
        // inclusive, so start 2, step 1 and bound 4 rewrite slots 2, 3 and 4.
        for (int i = EmbeddedData.ReadInt32(21840); (i <= EmbeddedData.ReadInt32(21848)); i = (i + EmbeddedData.ReadInt32(21844))) {
            // Within one iteration each write goes to a different table, so the order of these
            // lines does not change the result.
            entries07[i] = Value021.Value;
            entries10[i] = Value022.Value;
            entries11[i] = Value023.Value;
            entries12[i] = Value024.Value;
            entries08[i] = Value025.Value;
            entries09[i] = Value026.Value;
            entries21[i] = Value027.Value;
        }
        // This range adds entries04 and entries13 through entries15 to the tables of the previous
        // range. Where the two ranges overlap, this one wins because it runs later.
        for (int i = EmbeddedData.ReadInt32(21852); (i <= EmbeddedData.ReadInt32(21860)); i = (i + EmbeddedData.ReadInt32(21856))) {
            entries04[i] = Value028.Value;
            // entries07 and entries21 get the same values here as in the previous range, Value021
            // and Value027, so only the other tables differ between the two ranges.
            entries07[i] = Value021.Value;
            entries10[i] = Value029.Value;
            entries11[i] = Value030.Value;
            entries12[i] = Value031.Value;
            entries13[i] = Value032.Value;
            entries14[i] = Value033.Value;
            entries15[i] = Value034.Value;
            entries08[i] = Value035.Value;
            entries09[i] = Value036.Value;
            entries21[i] = Value027.Value;
        }
        // Single-index writes run after the ranges above, so each one replaces whatever default or
        // ranged value its slot held. If two writes read the same index, the later value stays.
        entries04[EmbeddedData.ReadInt32(21864)] = Value037.Value;
        entries07[EmbeddedData.ReadInt32(21868)] = Value038.Value;
        entries10[EmbeddedData.ReadInt32(21872)] = Value039.Value;
        entries10[EmbeddedData.ReadInt32(21876)] = Value040.Value;
        entries10[EmbeddedData.ReadInt32(21880)] = Value041.Value;
        entries10[EmbeddedData.ReadInt32(21884)] = Value042.Value;
        entries11[EmbeddedData.ReadInt32(21888)] = Value043.Value;
        entries11[EmbeddedData.ReadInt32(21892)] = Value044.Value;
        entries11[EmbeddedData.ReadInt32(21896)] = Value045.Value;
        entries11[EmbeddedData.ReadInt32(21900)] = Value046.Value;
        entries11[EmbeddedData.ReadInt32(21904)] = Value047.Value;
        entries11[EmbeddedData.ReadInt32(21908)] = Value048.Value;
        entries12[EmbeddedData.ReadInt32(21912)] = Value049.Value;
        entries12[EmbeddedData.ReadInt32(21916)] = Value050.Value;
        entries12[EmbeddedData.ReadInt32(21920)] = Value051.Value;
        entries12[EmbeddedData.ReadInt32(21924)] = Value052.Value;
        entries12[EmbeddedData.ReadInt32(21928)] = Value053.Value;
        entries12[EmbeddedData.ReadInt32(21932)] = Value054.Value;
        entries12[EmbeddedData.ReadInt32(21936)] = Value055.Value;
        entries12[EmbeddedData.ReadInt32(21940)] = Value056.Value;
        entries13[EmbeddedData.ReadInt32(21944)] = Value057.Value;
        entries13[EmbeddedData.ReadInt32(21948)] = Value058.Value;
        entries14[EmbeddedData.ReadInt32(21952)] = Value059.Value;
        entries14[EmbeddedData.ReadInt32(21956)] = Value060.Value;
        entries14[EmbeddedData.ReadInt32(21960)] = Value061.Value;
        entries15[EmbeddedData.ReadInt32(21964)] = Value062.Value;
        entries15[EmbeddedData.ReadInt32(21968)] = Value063.Value;
        entries15[EmbeddedData.ReadInt32(21972)] = Value064.Value;
        entries15[EmbeddedData.ReadInt32(21976)] = Value065.Value;
        entries08[EmbeddedData.ReadInt32(21980)] = Value066.Value;
        entries08[EmbeddedData.ReadInt32(21984)] = Value067.Value;
        entries08[EmbeddedData.ReadInt32(21988)] = Value068.Value;
        entries08[EmbeddedData.ReadInt32(21992)] = Value069.Value;
        entries08[EmbeddedData.ReadInt32(21996)] = Value070.Value;
        entries08[EmbeddedData.ReadInt32(22000)] = Value071.Value;
        entries08[EmbeddedData.ReadInt32(22004)] = Value072.Value;
        entries08[EmbeddedData.ReadInt32(22008)] = Value073.Value;
        entries08[EmbeddedData.ReadInt32(22012)] = Value074.Value;
        entries09[EmbeddedData.ReadInt32(22016)] = Value075.Value;
        entries09[EmbeddedData.ReadInt32(22020)] = Value076.Value;
        entries09[EmbeddedData.ReadInt32(22024)] = Value077.Value;
        entries09[EmbeddedData.ReadInt32(22028)] = Value078.Value;
        entries09[EmbeddedData.ReadInt32(22032)] = Value079.Value;
        entries09[EmbeddedData.ReadInt32(22036)] = Value080.Value;
        entries09[EmbeddedData.ReadInt32(22040)] = Value081.Value;
        entries09[EmbeddedData.ReadInt32(22044)] = Value082.Value;
        entries09[EmbeddedData.ReadInt32(22048)] = Value083.Value;
        entries09[EmbeddedData.ReadInt32(22052)] = Value084.Value;
        // entries21 gets Value085 through Value088 here and then the same values again at further
        // offsets, so several slots share each value. The last two writes repeat only Value087 and
        // Value088.
        entries21[EmbeddedData.ReadInt32(22056)] = Value085.Value;
        entries21[EmbeddedData.ReadInt32(22060)] = Value086.Value;
        entries21[EmbeddedData.ReadInt32(22064)] = Value087.Value;
        entries21[EmbeddedData.ReadInt32(22068)] = Value088.Value;
        entries21[EmbeddedData.ReadInt32(22072)] = Value085.Value;
        entries21[EmbeddedData.ReadInt32(22076)] = Value086.Value;
        entries21[EmbeddedData.ReadInt32(22080)] = Value087.Value;
        entries21[EmbeddedData.ReadInt32(22084)] = Value088.Value;
        entries21[EmbeddedData.ReadInt32(22088)] = Value087.Value;
        entries21[EmbeddedData.ReadInt32(22092)] = Value088.Value;
        // This range runs after the single writes above. If it covers any of those slots in
        // entries21, it resets them to Value027.
        for (int i = EmbeddedData.ReadInt32(22096); (i <= EmbeddedData.ReadInt32(22104)); i = (i + EmbeddedData.ReadInt32(22100))) {
            entries01[i] = Value089.Value;
            entries21[i] = Value027.Value;
        }
        // These writes follow the range, so at their two indexes they replace the range's Value089
        // in entries01.
        entries01[EmbeddedData.ReadInt32(22108)] = Value090.Value;
        entries01[EmbeddedData.ReadInt32(22112)] = Value091.Value;
        entries21[EmbeddedData.ReadInt32(22116)] = Value092.Value;
        entries21[EmbeddedData.ReadInt32(22120)] = Value092.Value;
        // This block has the same shape as the entries01 block: a range fills entries02 and resets
        // entries21 to Value027, and then two single writes override each table.
        for (int i = EmbeddedData.ReadInt32(22124); (i <= EmbeddedData.ReadInt32(22132)); i = (i + EmbeddedData.ReadInt32(22128))) {
            entries02[i] = Value093.Value;
            entries21[i] = Value027.Value;
        }
        entries02[EmbeddedData.ReadInt32(22136)] = Value094.Value;
        entries02[EmbeddedData.ReadInt32(22140)] = Value095.Value;
        entries21[EmbeddedData.ReadInt32(22144)] = Value096.Value;
        entries21[EmbeddedData.ReadInt32(22148)] = Value096.Value;
        // entries16, entries17 and entries21 share this range. Here entries21 gets Value099 rather
        // than Value027.
        for (int i = EmbeddedData.ReadInt32(22152); (i <= EmbeddedData.ReadInt32(22160)); i = (i + EmbeddedData.ReadInt32(22156))) {
            entries16[i] = Value097.Value;
            entries17[i] = Value098.Value;
            entries21[i] = Value099.Value;
        }
        // Three single overrides each for entries16, entries17 and entries21 follow this range.
        // After them come one more value each for entries16 and entries17.
        entries16[EmbeddedData.ReadInt32(22164)] = Value100.Value;
        entries16[EmbeddedData.ReadInt32(22168)] = Value101.Value;
        entries16[EmbeddedData.ReadInt32(22172)] = Value102.Value;
        entries17[EmbeddedData.ReadInt32(22176)] = Value103.Value;
        entries17[EmbeddedData.ReadInt32(22180)] = Value104.Value;
        entries17[EmbeddedData.ReadInt32(22184)] = Value105.Value;
        entries21[EmbeddedData.ReadInt32(22188)] = Value106.Value;
        entries21[EmbeddedData.ReadInt32(22192)] = Value107.Value;
        entries21[EmbeddedData.ReadInt32(22196)] = Value108.Value;
        entries16[EmbeddedData.ReadInt32(22200)] = Value109.Value;
        entries17[EmbeddedData.ReadInt32(22204)] = Value110.Value;
        // entries05, entries06 and entries03 get their first specific values here, with entries21
        // set to Value027 at positions in between. As before, each write replaces the default from
        // the first pass.
        entries05[EmbeddedData.ReadInt32(22208)] = Value111.Value;
        entries06[EmbeddedData.ReadInt32(22212)] = Value112.Value;
        entries21[EmbeddedData.ReadInt32(22216)] = Value027.Value;
        entries03[EmbeddedData.ReadInt32(22220)] = Value113.Value;
        entries03[EmbeddedData.ReadInt32(22224)] = Value114.Value;
        entries21[EmbeddedData.ReadInt32(22228)] = Value027.Value;
        entries21[EmbeddedData.ReadInt32(22232)] = Value027.Value;
        entries05[EmbeddedData.ReadInt32(22236)] = Value115.Value;
        entries05[EmbeddedData.ReadInt32(22240)] = Value116.Value;
        entries05[EmbeddedData.ReadInt32(22244)] = Value117.Value;
        entries06[EmbeddedData.ReadInt32(22248)] = Value118.Value;
        entries06[EmbeddedData.ReadInt32(22252)] = Value119.Value;
        entries06[EmbeddedData.ReadInt32(22256)] = Value120.Value;
        entries21[EmbeddedData.ReadInt32(22260)] = Value121.Value;
        entries21[EmbeddedData.ReadInt32(22264)] = Value122.Value;
        entries21[EmbeddedData.ReadInt32(22268)] = Value123.Value;
        // entries18 and entries19 each get eight single values and no range, so every slot not
        // named here keeps its default from the first pass.
        entries18[EmbeddedData.ReadInt32(22272)] = Value124.Value;
        entries18[EmbeddedData.ReadInt32(22276)] = Value125.Value;
        entries18[EmbeddedData.ReadInt32(22280)] = Value126.Value;
        entries18[EmbeddedData.ReadInt32(22284)] = Value127.Value;
        entries18[EmbeddedData.ReadInt32(22288)] = Value128.Value;
        entries18[EmbeddedData.ReadInt32(22292)] = Value129.Value;
        entries18[EmbeddedData.ReadInt32(22296)] = Value130.Value;
        entries18[EmbeddedData.ReadInt32(22300)] = Value131.Value;
        entries19[EmbeddedData.ReadInt32(22304)] = Value132.Value;
        entries19[EmbeddedData.ReadInt32(22308)] = Value133.Value;
        entries19[EmbeddedData.ReadInt32(22312)] = Value134.Value;
        entries19[EmbeddedData.ReadInt32(22316)] = Value135.Value;
        entries19[EmbeddedData.ReadInt32(22320)] = Value136.Value;
        entries19[EmbeddedData.ReadInt32(22324)] = Value137.Value;
        entries19[EmbeddedData.ReadInt32(22328)] = Value138.Value;
        entries19[EmbeddedData.ReadInt32(22332)] = Value139.Value;
        // These are the last writes to entries21, so they take precedence over every earlier range
        // or single write that reached the same index.
        entries21[EmbeddedData.ReadInt32(22336)] = Value086.Value;
        entries21[EmbeddedData.ReadInt32(22340)] = Value140.Value;
        entries21[EmbeddedData.ReadInt32(22344)] = Value141.Value;
        entries21[EmbeddedData.ReadInt32(22348)] = Value142.Value;
        entries21[EmbeddedData.ReadInt32(22352)] = Value143.Value;
        entries21[EmbeddedData.ReadInt32(22356)] = Value144.Value;
        entries21[EmbeddedData.ReadInt32(22360)] = Value145.Value;
        entries21[EmbeddedData.ReadInt32(22364)] = Value146.Value;
        // entries20 gets its only specific values at the very end. Its other slots keep the
        // default from the first pass.
        entries20[EmbeddedData.ReadInt32(22368)] = Value147.Value;
        entries20[EmbeddedData.ReadInt32(22372)] = Value148.Value;
        entries20[EmbeddedData.ReadInt32(22376)] = Value149.Value;
    }
}
