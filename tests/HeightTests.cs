/*
 * Checks the height correction in OWLHeight on synthetic data whose true answers are known.
 * Measured trees are made from the Naslund formula with chosen a and b, so a fit must give those
 * values back, and each test trunk has a fixed taper and fixed centre offsets. JyukoHosei.Run is
 * driven on Hosori lists to check which trees get corrected, the corrected points and heights, and
 * that the input is left as it was. The static CalculateParameter is swapped only inside
 * try/finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OWLBasicClass;
using OWLHeight;
using Xunit;

namespace OWLTests
{
    /// <summary>
    /// 樹梢補正(OWLHeight): ナスランド式の樹高曲線と Hosori の補正
    /// </summary>
    public class HeightTests
    {
        private const float Kyouko = 1.2f;
        private const float RinbunMitsudo = 1000f;

        /// <summary>ナスランド式 H = 胸高 + (D / (a + bD))² (Dはm)</summary>
        private static float Naslund(float a, float b, float chokeiCm)
        {
            // Diameter is given in cm and turned into metres; e.g. a = 0.02, b = 0.17 and 30 cm
            // give t = 0.3 / 0.071 ≈ 4.225, so H ≈ 1.2 + 17.85 = 19.05 m.
            float d = chokeiCm * 0.01f;
            float t = d / (a + b * d);
            return Kyouko + t * t;
        }

        private static JissokuData Jissoku(string jyushuName, float a, float b, params float[] chokeis)
        {
            JissokuData data = new JissokuData();
            data.JyushuNameList.Add(jyushuName);
            data.ItemList.AddRange(chokeis.Select(d => new JissokuDataItem { KyoukoChokei = d, Jyuko = Naslund(a, b, d) }));
            return data;
        }

        /// <summary>
        /// Four exact curve points per species, from 10 to 40 cm, so the fitted a and b must match
        /// the chosen ones.
        /// </summary>
        private static readonly JissokuData Sugi = Jissoku("スギ", 0.02f, 0.17f, 10f, 20f, 30f, 40f);
        private static readonly JissokuData Hinoki = Jissoku("ヒノキ", 0.05f, 0.2f, 10f, 20f, 30f, 40f);

        /// <summary>
        /// 胸高直径30cm、奥入り代40の幹。0.5mごとに測った細り(高さ・直径・位置はmm)で、
        /// 胸高の位置の実測直径は32cm(胸高直径に置き換えられる)。樹芯は上部で傾く。
        /// </summary>
        private static HosoriItem Tree(int ryubokuId, string jyushuName, uint statusFlag, int statusId = 0)
        {
            HosoriItem item = new HosoriItem(ryubokuId);
            item.TreeAdditionalInfo = new TreeAdditionalInfo { JyushuName = jyushuName, StatusFlag = statusFlag, StatusId = statusId, KyoukoChokei = 30f };
            // Thirteen points from 6.5 m down to 0.5 m, stored in mm; the diameter shrinks as
            // 300·e^(−(h−1.2)/40) mm, and the centre x follows 100 + 10h up to 5.5 m (155), then
            // jumps to 160 and 170.
            for (int i = 13; i >= 1; i--)
            {
                float takasa = 0.5f * i;
                float chokei = 300f * (float)Math.Exp(-(takasa - Kyouko) / 40f);
                float x = (i <= 11) ? 100f + 10f * takasa : (i == 12) ? 160f : 170f;
                item.TakasaChokeis.Add(new TakasaChokei(takasa * 1000f, chokei, 0f, x, 200f, takasa * 1000f + 50f));
            }
            // The breast-height point (1.2 m, 320 mm) is appended last, making 14 points in all.
            item.TakasaChokeis.Add(new TakasaChokei(1200f, 320f, 0f, 112f, 200f, 1250f));
            return item;
        }

        private static Hosori HosoriOf(params HosoriItem[] items)
        {
            Hosori hosori = new Hosori();
            hosori.HosoriItems.AddRange(items);
            return hosori;
        }

        private static bool IsCorrected(HosoriItem item)
        {
            // Trees start with height 0, so a positive height means the correction ran on them.
            return item.TreeAdditionalInfo.Jyuko > 0f;
        }

        [Fact]
        public void NaslundFitRecoversTheCurve()
        {
            JyukoKyokusen kyokusen = JyukoKyokusen.CreateNaslundJyukoKyokusen(Sugi, Kyouko);

            Assert.True(kyokusen.IsDecided);
            Assert.Equal(0.02f, kyokusen.CurveA, 3);
            Assert.Equal(0.17f, kyokusen.CurveB, 3);
            Assert.Equal(Naslund(0.02f, 0.17f, 25f), kyokusen.GetJyuko(25f), 2);

            // 樹高が胸高以下の木は使わない
            JissokuData withLow = Jissoku("スギ", 0.02f, 0.17f, 10f, 20f, 30f, 40f);
            withLow.ItemList.Add(new JissokuDataItem { KyoukoChokei = 5f, Jyuko = Kyouko });
            Assert.Equal(Naslund(0.02f, 0.17f, 25f), JyukoKyokusen.CreateNaslundJyukoKyokusen(withLow, Kyouko).GetJyuko(25f), 2);
        }

        [Fact]
        public void NaslundFitNeedsTwoUsableTreesOfDifferentDiameters()
        {
            // One usable tree (the other has height 0) and two trees of the same diameter both
            // leave the curve undecided, and so does null data.
            JissokuData oneUsable = Jissoku("スギ", 0.02f, 0.17f, 30f);
            oneUsable.ItemList.Add(new JissokuDataItem { KyoukoChokei = 20f, Jyuko = 0f });
            JissokuData sameDiameter = Jissoku("スギ", 0.02f, 0.17f, 30f, 30f);

            Assert.False(JyukoKyokusen.CreateNaslundJyukoKyokusen(oneUsable, Kyouko).IsDecided);
            // An undecided curve returns 0 for any diameter.
            Assert.Equal(0f, JyukoKyokusen.CreateNaslundJyukoKyokusen(oneUsable, Kyouko).GetJyuko(30f));
            Assert.False(JyukoKyokusen.CreateNaslundJyukoKyokusen(sameDiameter, Kyouko).IsDecided);
            Assert.False(JyukoKyokusen.CreateNaslundJyukoKyokusen(null, Kyouko).IsDecided);
        }

        [Fact]
        public void RunCorrectsTheTreeWithItsSpeciesCurve()
        {
            // The tree's species is written 杉 while the measured data is named スギ, and the
            // expected height is that curve's.
            Hosori original = HosoriOf(Tree(1, "杉", (uint)Ryuboku.Flag.SELECTED));
            List<JyukoKyokusen> kyokusenList;

            Hosori result = JyukoHosei.Run(original, RinbunMitsudo, Kyouko, new List<JissokuData> { Hinoki, Sugi }, true, out kyokusenList);

            // One curve for each JissokuData entry.
            Assert.Equal(2, kyokusenList.Count);
            TreeAdditionalInfo info = result.HosoriItems[0].TreeAdditionalInfo;
            float jyuko = Naslund(0.02f, 0.17f, 30f);
            Assert.Equal(jyuko, info.Jyuko, 2);
            // The crown length is 1.1 × 270 / √1000 ≈ 9.39 m, so at a height of about 19.05 m the
            // crown base is near 9.66 m.
            float edashitako = jyuko - 1.1f * 270f / (float)Math.Sqrt(RinbunMitsudo);  // 樹冠長 (直径30cmではほぼ上限)
            Assert.Equal(edashitako, info.Edashitako, 2);
            Assert.Equal(30f * (float)Math.Exp(-(edashitako - Kyouko) / 40f), info.EdashitakoChokei, 1);  // 奥入り代40

            List<TakasaChokei> corrected = result.HosoriItems[0].TakasaChokeis;
            for (int i = 0; i < corrected.Count; i++)
            {
                // Corrected points lie on a 100 mm grid starting at 0.
                Assert.Equal(100f * i, corrected[i].Takasa);
                Assert.True(corrected[i].Chokei > 0f);
            }
            Assert.InRange(corrected.Last().Takasa, jyuko * 1000f - 150f, jyuko * 1000f);  // 0.1mずつ足した誤差で、最後の一歩が欠けることがある

            // 樹種の曲線が決まらないときは、決定できた曲線を使う
            JissokuData undecided = Jissoku("ヒノキ", 0.05f, 0.2f, 30f);
            // カラマツ has no measured data and the ヒノキ entry has only one tree, so only the スギ curve
            // is decided and the tree must get it.
            Hosori other = JyukoHosei.Run(HosoriOf(Tree(2, "カラマツ", (uint)Ryuboku.Flag.SELECTED)), RinbunMitsudo, Kyouko, new List<JissokuData> { undecided, Sugi }, true, out kyokusenList);
            Assert.Equal(jyuko, other.HosoriItems[0].TreeAdditionalInfo.Jyuko, 2);

            // 元のHosoriは変わらない
            Assert.Equal(14, original.HosoriItems[0].TakasaChokeis.Count);
            Assert.Equal(0f, original.HosoriItems[0].TreeAdditionalInfo.Jyuko);
        }

        [Fact]
        public void RunSkipsTreesOutsideThePlotDeletedOrKoson()
        {
            // Trees: 1 in the plot, 2 with no flag, 3 in the plot but marked DELETE, 4 dead
            // (KOSON), 5 with no species name, then a null item and an item with no data.
            Hosori original = HosoriOf(
                Tree(1, "スギ", (uint)Ryuboku.Flag.SELECTED),
                Tree(2, "スギ", 0u),
                Tree(3, "スギ", (uint)(Ryuboku.Flag.SELECTED | Ryuboku.Flag.DELETE)),
                Tree(4, "スギ", (uint)Ryuboku.Flag.SELECTED, Ryuboku.RYUBOKU_STATUS_KOSON),
                Tree(5, string.Empty, (uint)Ryuboku.Flag.SELECTED),
                null,
                new HosoriItem());
            List<JyukoKyokusen> kyokusenList;

            Hosori inPlot = JyukoHosei.Run(original, RinbunMitsudo, Kyouko, new List<JissokuData> { Sugi }, true, out kyokusenList);
            Hosori all = JyukoHosei.Run(original, RinbunMitsudo, Kyouko, new List<JissokuData> { Sugi }, false, out kyokusenList);

            // Only tree 1 is corrected when the run is limited to the plot; tree 2 joins it when
            // it is not; trees 3 to 5 never are.
            Assert.Equal(new[] { true, false, false, false, false }, inPlot.HosoriItems.Take(5).Select(IsCorrected));
            Assert.Equal(new[] { true, true, false, false, false }, all.HosoriItems.Take(5).Select(IsCorrected));
            // An uncorrected tree keeps its 14 points unchanged.
            Assert.Equal(14, inPlot.HosoriItems[1].TakasaChokeis.Count);
            // Null and empty items pass through as they are.
            Assert.Null(all.HosoriItems[5]);
            Assert.Empty(all.HosoriItems[6].TakasaChokeis);
        }

        [Fact]
        public void RunLeavesTheTreesWithoutADecidedCurveOrStandDensity()
        {
            Hosori original = HosoriOf(Tree(1, "スギ", (uint)Ryuboku.Flag.SELECTED));
            JissokuData undecided = Jissoku("スギ", 0.02f, 0.17f, 30f);
            List<JyukoKyokusen> kyokusenList;

            Assert.False(IsCorrected(JyukoHosei.Run(original, RinbunMitsudo, Kyouko, new List<JissokuData> { undecided }, true, out kyokusenList).HosoriItems[0]));
            // An undecided curve or a stand density of 0 leaves the tree uncorrected.
            Assert.False(IsCorrected(JyukoHosei.Run(original, 0f, Kyouko, new List<JissokuData> { Sugi }, true, out kyokusenList).HosoriItems[0]));
        }

        [Fact]
        public void RunNoChangeJyukoKeepsEachTreesHeight()
        {
            HosoriItem tree = Tree(1, "スギ", (uint)Ryuboku.Flag.SELECTED);
            tree.TreeAdditionalInfo.Jyuko = 18f;

            Hosori result = JyukoHosei.RunNoChangeJyuko(HosoriOf(tree), RinbunMitsudo, Kyouko, true);

            TreeAdditionalInfo info = result.HosoriItems[0].TreeAdditionalInfo;
            Assert.Equal(18f, info.Jyuko);
            // The given 18 m stays, and the crown base is 18 − 9.39 ≈ 8.61 m.
            Assert.Equal(18f - 1.1f * 270f / (float)Math.Sqrt(RinbunMitsudo), info.Edashitako, 2);
            Assert.InRange(result.HosoriItems[0].TakasaChokeis.Last().Takasa, 17850f, 18000f);
        }

        [Fact]
        public void TreeCentreAboveTheDataFollowsTheTopRegionOrTheTopTwoPoints()
        {
            // CalculateParameter is static and CentreXAt10m overwrites it, so the saved value is
            // put back in finally for the other tests.
            JyukoHoseiCalculateParameter saved = JyukoHosei.CalculateParameter;
            try
            {
                // 上端の点(6.5m, x=170mm)から1m下(5.5m, x=155mm)までの勾配 → 10mでは x = 170 + 15 × 3.5
                Assert.Equal(222.5f, CentreXAt10m(new JyukoHoseiCalculateParameter()), 0.1f);

                // 上端2点(6.0m, 160mm と 6.5m, 170mm)の勾配 → 10mでは x = 170 + 20 × 3.5
                JyukoHoseiCalculateParameter top2 = new JyukoHoseiCalculateParameter();
                top2.CalculateHoseiTakasaChokeis.UseTop2PointsSlope_ForSlopeAboveOriginalData = true;
                Assert.Equal(240f, CentreXAt10m(top2), 0.1f);

                // 範囲内に上端の点しかなければ、その位置
                JyukoHoseiCalculateParameter narrow = new JyukoHoseiCalculateParameter();
                // A 0.1 m top region holds only the 6.5 m point, so no slope is taken.
                narrow.CalculateHoseiTakasaChokeis.DHeightOfTopRegion_ForSlopeAboveOriginalData = 0.1f;
                Assert.Equal(170f, CentreXAt10m(narrow), 0.1f);
            }
            finally
            {
                JyukoHosei.CalculateParameter = saved;
            }
        }

        private static float CentreXAt10m(JyukoHoseiCalculateParameter parameter)
        {
            JyukoHosei.CalculateParameter = parameter;
            List<JyukoKyokusen> kyokusenList;
            Hosori result = JyukoHosei.Run(HosoriOf(Tree(1, "スギ", (uint)Ryuboku.Flag.SELECTED)), RinbunMitsudo, Kyouko, new List<JissokuData> { Sugi }, true, out kyokusenList);
            // The data ends at 6.5 m, so the point at 10 m is extrapolated; y is 200 mm in every
            // point, so it must stay 200.
            TakasaChokei at10m = result.HosoriItems[0].TakasaChokeis.Single(tc => tc.Takasa == 10000f);
            Assert.Equal(200f, at10m.Y, 0.1f);
            return at10m.X;
        }
    }
}
