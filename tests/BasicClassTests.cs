/*
 * Checks OWLBasicClass on small hand-built survey data: tree counts by status flag and status ID,
 * diameter and height ranges, diameter class rounding, truncation, the Yadaka chord distance, GPS
 * coordinate kinds and an XML save and load through OWLSerializer. Tree and Chosa build every
 * fixture, so the trees differ only in flags, status, species and size.
 */
using System;
using System.IO;
using System.Linq;
using OWLBasicClass;
using OWLSerialization;
using Xunit;

namespace OWLTests
{
    /// <summary>
    /// 調査データ(OWLBasicClass)
    /// </summary>
    public class BasicClassTests
    {
        /// <summary>
        /// Position is fixed at (1, 2), species defaults to 1 and status ID to 0, so each case
        /// changes only what it names.
        /// </summary>
        private static Ryuboku Tree(Ryuboku.Flag flag, int statusId = 0, int jyushuId = 1, float chokei = 20f, float jyuko = 15f)
        {
            Ryuboku ryuboku = new Ryuboku(1f, 2f, chokei, jyuko) { StatusId = statusId, JyushuId = jyushuId };
            ryuboku.SetStatusFlag(flag, true);
            return ryuboku;
        }

        private static ChosaDataBase Chosa(params Ryuboku[] trees)
        {
            ChosaDataBase chosa = new ChosaDataBase();
            chosa.RyubokuList.AddRange(trees);
            return chosa;
        }

        [Fact]
        public void RyubokuCounts()
        {
            // Six of the seven trees carry SELECTED and one carries DELETE; the assertions pin
            // what each count query returns for this mix, including that passing true lowers the
            // selected count from 3 to 2.
            ChosaDataBase chosa = Chosa(
                Tree(Ryuboku.Flag.SELECTED),
                Tree(Ryuboku.Flag.SELECTED, Ryuboku.RYUBOKU_STATUS_BYOCHUGAI),
                Tree(Ryuboku.Flag.SELECTED, Ryuboku.RYUBOKU_STATUS_KOSON),
                Tree(Ryuboku.Flag.SELECTED, jyushuId: 0),
                Tree(Ryuboku.Flag.PENDING),
                Tree(Ryuboku.Flag.SELECTED | Ryuboku.Flag.DELETE),
                Tree(Ryuboku.Flag.SELECTED | Ryuboku.Flag.FILTER_YADAKA));

            Assert.Equal(3, chosa.GetSelectedRyubokuCount());
            Assert.Equal(2, chosa.GetSelectedRyubokuCount(true));
            Assert.Equal(1, chosa.GetDeletedRyubokuCount());
            Assert.Equal(6, chosa.GetRyubokuCountExceptDeleted());
            // A null tree list counts as zero instead of failing.
            Assert.Equal(0, new ChosaDataBase { RyubokuList = null }.GetRyubokuCountExceptDeleted());
        }

        [Fact]
        public void ChokeiAndJyukoMinMaxSkipDeletedTrees()
        {
            // The DELETE tree at 50 cm and 30 m must not show up in any minimum or maximum.
            ChosaDataBase chosa = Chosa(
                Tree(Ryuboku.Flag.SELECTED, chokei: 13.27f, jyuko: 11.46f),
                Tree(Ryuboku.Flag.CLEAR, chokei: 21.5f, jyuko: 18.99f),
                Tree(Ryuboku.Flag.DELETE, chokei: 50f, jyuko: 30f));
            float min, max;

            chosa.GetChokeiMinMax(out min, out max, false);
            // Values come back cut to one decimal rather than rounded: 13.27 gives 13.2.
            Assert.Equal(new[] { 13.2f, 21.5f }, new[] { min, max });

            chosa.UseKatuyakuType = (int)Ryuboku.KatuyakuType.Katuyaku;
            // With the Katuyaku mode set and the flag true, 13.27 and 21.5 come back as the class
            // values 14 and 22.
            chosa.GetChokeiMinMax(out min, out max, true);
            Assert.Equal(new[] { 14f, 22f }, new[] { min, max });

            chosa.GetJyukoMinMax(out min, out max);
            // Heights are cut the same way: 11.46 gives 11.4 and 18.99 gives 18.9.
            Assert.Equal(new[] { 11.4f, 18.9f }, new[] { min, max });
        }

        [Fact]
        public void SetStatusFlagSetsAndClearsOneFlag()
        {
            Ryuboku ryuboku = Tree(Ryuboku.Flag.SELECTED);
            ryuboku.SetStatusFlag(Ryuboku.Flag.DELETE, true);
            ryuboku.SetStatusFlag(Ryuboku.Flag.SELECTED, false);

            Assert.Equal((uint)Ryuboku.Flag.DELETE, ryuboku.StatusFlag);
            Assert.False(ryuboku.IsSelected());
            Assert.True(ryuboku.IsDeleted());
        }

        [Fact]
        public void KatuyakuChokeiInItsThreeModes()
        {
            // The same 15.7 cm gives 16 in Katuyaku mode and 14 in both cut-off modes, while
            // KatuyakuKirisute14 leaves 13.6 at 13.
            Assert.Equal(16, Ryuboku.CalcKatuyakuChokei(15.7f, Ryuboku.KatuyakuType.Katuyaku));
            Assert.Equal(14, Ryuboku.CalcKatuyakuChokei(15.7f, Ryuboku.KatuyakuType.KatuyakuKirisute));
            Assert.Equal(13, Ryuboku.CalcKatuyakuChokei(13.6f, Ryuboku.KatuyakuType.KatuyakuKirisute14));
            Assert.Equal(14, Ryuboku.CalcKatuyakuChokei(15.7f, Ryuboku.KatuyakuType.KatuyakuKirisute14));
        }

        [Fact]
        public void FloorCutsToTheDigits()
        {
            // Floor drops the digits past the given count for decimal and float input alike.
            Assert.Equal(2.67f, Ryuboku.Floor(2.679m, 2));
            Assert.Equal(2.6f, Ryuboku.Floor(2.69f, 1));
        }

        [Fact]
        public void YadakaOfTheChordBetweenTheRangeEnds()
        {
            YadakaCalcKinjiKyokusen kyokusen = new YadakaCalcKinjiKyokusen { ParamA = 1e-6 };
            YadakaCalcRange range = new YadakaCalcRange();  // 0.5m から 6.0m

            // y = ax² (mm) の 500 と 6000 を結ぶ弦から放物線までの距離: 7.5625 / √(1 + 0.0065²) mm
            Assert.Equal(7.5625 / Math.Sqrt(1 + 0.0065 * 0.0065) * 0.1, kyokusen.GetYadaka(range), 6);

            // 範囲の下端が測定器より下なら、下端の値は0とする
            kyokusen.ParamH0 = 1000.0;
            // With ParamH0 at 1000 mm the lower end (500) is clipped to 0 and the upper end (6000)
            // is 1e-6 × 5000² = 25, so the chord slope is 25/5500; the farthest parabola point is
            // where its slope 2ax equals that, at x = i / (2a).
            double i = 25.0 / 5500.0;
            double x = i / 2e-6;
            Assert.Equal(Math.Abs(i * x - 1e-6 * x * x + 500.0 * i) / Math.Sqrt(i * i + 1) * 0.1, kyokusen.GetYadaka(range), 6);
        }

        [Fact]
        public void YadakaIsZeroWithoutAUsableRange()
        {
            // No range, a zero curve parameter, or ParamH0 of 5500 with the default range each
            // yield exactly 0.
            Assert.Equal(0.0, new YadakaCalcKinjiKyokusen { ParamA = 1e-6 }.GetYadaka(null));
            Assert.Equal(0.0, new YadakaCalcKinjiKyokusen { ParamA = 0.0 }.GetYadaka(new YadakaCalcRange()));
            Assert.Equal(0.0, new YadakaCalcKinjiKyokusen { ParamA = 1e-6, ParamH0 = 5500.0 }.GetYadaka(new YadakaCalcRange()));
        }

        [Fact]
        public void GpsMeasuredDataKeepsOneKindOfCoordinates()
        {
            GpsMeasuredData lonLat = GpsMeasuredData.CreateLonLatData(139.5, 35.25);
            GpsMeasuredData mercator = GpsMeasuredData.CreateMercatorData(-12.5, 400.0);

            // Each factory fills only its own coordinate pair and leaves the other pair NaN.
            Assert.Equal(new[] { 139.5, 35.25, double.NaN, double.NaN }, new[] { lonLat.Lon, lonLat.Lat, lonLat.Mx, lonLat.My });
            Assert.Equal(new[] { double.NaN, double.NaN, -12.5, 400.0 }, new[] { mercator.Lon, mercator.Lat, mercator.Mx, mercator.My });
            Assert.False(new GpsMeasuredData().IsUseable());
            // A GpsData built from two numbers leaves its measured longitude and latitude unset
            // (NaN).
            GpsMeasuredData unset = new GpsData(139.5, 35.25).MeasuredData;
            Assert.Equal(new[] { double.NaN, double.NaN }, new[] { unset.Lon, unset.Lat });

            // The clone must keep its coordinate kind and values after SetAllZero is called on the
            // source.
            GpsMeasuredData clone = mercator.Clone();
            mercator.SetAllZero();
            Assert.Equal(GISCoordinateType.Mercator, clone.CoordinateType);
            Assert.Equal(new[] { -12.5, 400.0 }, clone.Data);
        }

        [Fact]
        public void ChosaDataBaseRoundTripsThroughXml()
        {
            ChosaDataBase chosa = Chosa(Tree(Ryuboku.Flag.SELECTED, chokei: 24.5f), Tree(Ryuboku.Flag.DELETE, Ryuboku.RYUBOKU_STATUS_KOSON));
            chosa.DataName = "第1林班";
            chosa.OptionData.Add("area", "12.5");
            chosa.OptionData.Add("surveyor", "山田");
            chosa.LonLatList.Add(new GpsData(139.5, 35.25, 90.0, 120.0));
            // The temporary file is removed in finally even when a load or an assertion fails.
            string path = Path.GetTempFileName();
            try
            {
                OWLSerializer.XmlSave(path, typeof(ChosaDataBase), chosa);

                ChosaDataBase loaded = (ChosaDataBase)OWLSerializer.XmlLoad(path, typeof(ChosaDataBase));
                ChosaDataBase loadedT = OWLSerializer.XmlLoad<ChosaDataBase>(path);
                // 宣言行のないXMLファイル
                File.WriteAllLines(path, File.ReadAllLines(path).Skip(1));
                ChosaDataBase noDeclaration = (ChosaDataBase)OWLSerializer.XmlLoad(path, typeof(ChosaDataBase));
                ChosaDataBase noDeclarationT = OWLSerializer.XmlLoad<ChosaDataBase>(path);

                foreach (ChosaDataBase data in new[] { loaded, loadedT, noDeclaration, noDeclarationT })
                {
                    Assert.Equal("第1林班", data.DataName);
                    Assert.Equal(new[] { "area", "surveyor" }, data.OptionData.Keys.OrderBy(k => k));
                    Assert.Equal("山田", data.OptionData["surveyor"]);
                    // The second tree keeps the default 20 cm diameter; the Japanese strings check
                    // that text survives saving and loading.
                    Assert.Equal(new[] { 24.5f, 20f }, data.RyubokuList.Select(r => r.Chokei));
                    Assert.Equal(1, data.GetSelectedRyubokuCount());
                    Assert.Equal(1, data.GetDeletedRyubokuCount());
                    Assert.Equal(35.25, data.LonLatList[0].MeasuredData.Lat);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
