/*
 * Exercises ground height lookup and contour generation against small ASCII VTK polydata files
 * written on the fly. Coordinates in the files are millimetres, while positions and heights passed
 * to and returned by the API are metres. xUnit makes a fresh instance for each test, so each test
 * gets its own GUID-named temporary folder, created in the constructor and removed with its
 * contents in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using OWLGroundMaster;
using Xunit;

namespace OWLTests
{
    /// <summary>
    /// 地面モデル(OWLGroundMaster): 地面の高さと等高線
    /// </summary>
    public class GroundMasterTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "owl-ground-" + Guid.NewGuid().ToString("N"));

        public GroundMasterTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        /// <summary>vtkファイル(座標はmm)を書く</summary>
        private string WriteVtk(string name, string section, int[][] points, int[][] rows)
        {
            string path = Path.Combine(this.folder, name);
            // Writes the legacy VTK layout: the header, the POINTS block, then the cell section
            // with its row count and its total of integers, where each row counts its length plus
            // its leading size; two triangles give "TRIANGLE_STRIPS 2 8".
            var lines = new[] { "# vtk DataFile Version 3.0", name, "ASCII", "DATASET POLYDATA", "POINTS " + points.Length + " float" }
                .Concat(points.Select(p => string.Join(" ", p)))
                .Concat(new[] { section + " " + rows.Length + " " + rows.Sum(r => r.Length + 1) })
                .Concat(rows.Select(r => r.Length + " " + string.Join(" ", r)));
            File.WriteAllLines(path, lines);
            return path;
        }

        // 10m四方: 三角形(0,1,2)は z = 0.1x + 0.2y、三角形(2,3,0)は z = -0.1x + 0.4y
        private static readonly int[][] SquarePoints = { new[] { 0, 0, 0 }, new[] { 10000, 0, 1000 }, new[] { 10000, 10000, 3000 }, new[] { 0, 10000, 4000 } };

        // 20m四方、中心の高さ5mのピラミッド (example/ground.vtk と同じ)
        private string WritePyramid()
        {
            var points = new int[9][];
            for (int i = 0; i < 9; i++)
            {
                // Nine points on a 3 × 3 grid 10 m apart; only the centre (index 4) is raised to 5
                // m.
                points[i] = new[] { (i % 3) * 10000, (i / 3) * 10000, i == 4 ? 5000 : 0 };
            }
            // Eight triangles, all sharing the centre vertex.
            var rows = new[] { new[] { 0, 1, 4 }, new[] { 0, 4, 3 }, new[] { 1, 2, 4 }, new[] { 2, 5, 4 }, new[] { 3, 4, 6 }, new[] { 4, 7, 6 }, new[] { 4, 5, 8 }, new[] { 4, 8, 7 } };
            return WriteVtk("pyramid.vtk", "TRIANGLE_STRIPS", points, rows);
        }

        [Fact]
        public void GroundHeightFromTriangleStrips()
        {
            string path = WriteVtk("square.vtk", "TRIANGLE_STRIPS", SquarePoints, new[] { new[] { 0, 1, 2 }, new[] { 2, 3, 0 } });

            // 0.1·7 + 0.2·2 = 1.1 and −0.1·2 + 0.4·7 = 2.6; on the shared diagonal both planes
            // give 1.5.
            Assert.Equal(1.1f, GroundHeight.GetGroundHeight(path, 7f, 2f), 3);  // 三角形(0,1,2)の中
            Assert.Equal(2.6f, GroundHeight.GetGroundHeight(path, 2f, 7f), 3);  // 三角形(2,3,0)の中
            Assert.Equal(1.5f, GroundHeight.GetGroundHeight(path, 5f, 5f), 3);  // 対角線(辺)の上

            // 頂点IDにマイナスを含む要素は除かれる
            string withMinus = WriteVtk("minus.vtk", "TRIANGLE_STRIPS", SquarePoints, new[] { new[] { 0, 1, 2 }, new[] { 0, -1, 3 }, new[] { 2, 3, 0 } });
            // The row with −1 is dropped without losing the others, so (2, 7) still finds 2.6.
            Assert.Equal(2.6f, GroundHeight.GetGroundHeight(withMinus, 2f, 7f), 3);
        }

        [Fact]
        public void GroundHeightFromQuadPolygons()
        {
            var points = SquarePoints.Concat(new[] { new[] { 20000, 0, 0 }, new[] { 20000, 10000, 2000 } }).ToArray();
            string path = WriteVtk("quads.vtk", "POLYGONS", points, new[] { new[] { 0, 1, 2, 3 }, new[] { 1, 4, 5, 2 } });
            GroundData groundData = new GroundData(path);

            Assert.Equal(1.1f, GroundHeight.GetGroundHeight(groundData, 7f, 2f), 3);
            Assert.Equal(2.6f, GroundHeight.GetGroundHeight(groundData, 2f, 7f), 3);
            // That edge runs from (10, 0) at 1 m to (10, 10) at 3 m, so its midpoint is at 2 m.
            Assert.Equal(2.0f, GroundHeight.GetGroundHeight(groundData, 10f, 5f), 3);  // 二つの四角形が共有する、x方向に延びない辺の上
            Assert.Equal(0.8f, GroundHeight.GetGroundHeight(groundData, 16f, 2f), 3);  // 三角形(1,4,5): z = 1 - 0.1(x-10) + 0.2y

            // 1ピクセルあたりの長さを変えると、画像は新しい長さで描き直される
            groundData.GroundBitmapData.ChangeGroundBitmapOnePixelLength(0.05f);
            Assert.Equal(1.1f, GroundHeight.GetGroundHeight(groundData, 7f, 2f), 3);
        }

        [Fact]
        public void NoGroundHeightOutsideTheModelOrWithoutAFile()
        {
            // The single triangle (0, 1, 3) covers only the half where x + y ≤ 10 m.
            string path = WriteVtk("triangle.vtk", "TRIANGLE_STRIPS", SquarePoints, new[] { new[] { 0, 1, 3 } });
            GroundData groundData = new GroundData(path);
            float groundHeight;

            Assert.True(GroundHeight.CanGetGroundHeight(groundData, 2f, 2f));
            // (8, 8) is inside the 10 m bounds but past the diagonal, so the lookup fails and
            // reports 0.
            Assert.False(GroundHeight.CanGetGroundHeight(groundData, 8f, 8f, out groundHeight));  // 範囲内だが三角形の外(背景)
            Assert.Equal(0f, groundHeight);
            Assert.False(GroundHeight.CanGetGroundHeight(groundData, -1f, 5f));
            Assert.False(GroundHeight.CanGetGroundHeight(groundData, 5f, 11f));
            // A missing file is not an error: the check is false and the height is 0.
            Assert.False(GroundHeight.CanGetGroundHeight(Path.Combine(this.folder, "missing.vtk"), 2f, 2f));
            Assert.Equal(0f, GroundHeight.GetGroundHeight(Path.Combine(this.folder, "missing.vtk"), 2f, 2f));
        }

        [Fact]
        public void ContourSegmentsOfAPlaneLieOnTheirLevels()
        {
            // Point 3 is lowered to 2 m so that all four points lie on the single plane z = 0.1x +
            // 0.2y.
            var points = new[] { new[] { 0, 0, 0 }, new[] { 10000, 0, 1000 }, new[] { 10000, 10000, 3000 }, new[] { 0, 10000, 2000 } };
            string path = WriteVtk("plane.vtk", "TRIANGLE_STRIPS", points, new[] { new[] { 0, 1, 2 }, new[] { 2, 3, 0 } });

            // Interval 1 m without polylines, so every crossing segment comes back as its own
            // two-point line.
            Contour contour = new Contour(path, 1f, false);

            // 高さ0と3は頂点だけで接するので線にならない。高さ1と2は二つの三角形を横切る。
            Assert.Equal(new[] { 1f, 1f, 2f, 2f }, contour.LineList.Select(line => line.GroundHeight).OrderBy(h => h));
            foreach (ContourLine line in contour.LineList)
            {
                Assert.Equal(2, line.Points.Length);
                Assert.All(line.Points, p => Assert.Equal(line.GroundHeight, 0.1f * p.X + 0.2f * p.Y, 3));
                // Without a reference height, the relative height equals the height and no line is
                // the reference line.
                Assert.Equal(line.GroundHeight, line.GroundHeightFromReference);
                Assert.False(line.IsReferenceHeightLine);
            }
        }

        [Fact]
        public void ContourPolyLinesCloseAroundThePeak()
        {
            GroundData groundData = new GroundData(WritePyramid());

            Contour contour = new Contour(groundData, 1f, true);

            // Levels 0 and 5 touch only the base and the apex, which leaves 1 to 4 m.
            Assert.Equal(new[] { 1f, 2f, 3f, 4f }, contour.LineList.Select(line => line.GroundHeight));
            foreach (ContourLine line in contour.LineList)
            {
                Assert.Equal(9, line.Points.Length);  // 正方形の8点と、始点に戻る点
                Assert.Equal(line.Points[0].X, line.Points[8].X, 4);
                Assert.Equal(line.Points[0].Y, line.Points[8].Y, 4);
                Assert.All(line.Points, p => Assert.Equal(line.GroundHeight, GroundHeight.GetGroundHeight(groundData, p.X, p.Y), 3));
                // Each level is a square around (10, 10) with half side 10·(1 − h/5), e.g. 8 m at
                // 1 m, for a perimeter of 64 m.
                float halfSide = 10f * (1f - line.GroundHeight / 5f);
                Assert.All(line.Points, p => Assert.Equal(halfSide, Math.Max(Math.Abs(p.X - 10f), Math.Abs(p.Y - 10f)), 3));
            }
        }

        [Fact]
        public void ContourLevelsFromAReferenceHeight()
        {
            GroundData groundData = new GroundData(WritePyramid());

            // A reference of 0.5 m moves the levels to 0.5, 1.5, … 4.5, and the first of them
            // (step 0) is the reference line.
            Contour contour = new Contour(groundData, 1f, true, 0.5f);

            // 高さ4.5の線は周長8mで、無視する長さ(15m)より短い
            Assert.Equal(new[] { 0.5f, 1.5f, 2.5f, 3.5f }, contour.LineList.Select(line => line.GroundHeight));
            Assert.Equal(new[] { 0f, 1f, 2f, 3f }, contour.LineList.Select(line => line.GroundHeightFromReference));
            Assert.Equal(new[] { true, false, false, false }, contour.LineList.Select(line => line.IsReferenceHeightLine));
        }

        [Fact]
        public void ContourIgnoredLengthDropsShortLines()
        {
            GroundData groundData = new GroundData(WritePyramid());
            try
            {
                // The ignored length is static and shared by every Contour, so it is set back to
                // 15 m in finally for the other tests.
                Contour.SetContourIgnoredLength(40f);
                Contour contour = new Contour(groundData, 1f, true);

                // 周長は 64, 48, 32, 16 m
                Assert.Equal(new[] { 1f, 2f }, contour.LineList.Select(line => line.GroundHeight));
            }
            finally
            {
                Contour.SetContourIgnoredLength(15f);
            }
        }

        [Fact]
        public void NoContourWithoutAGroundOrAnInterval()
        {
            GroundData groundData = new GroundData(WritePyramid());

            // A zero interval and a missing file both give an empty list, not an exception.
            Assert.Empty(new Contour(groundData, 0f, true).LineList);
            Assert.Empty(new Contour(Path.Combine(this.folder, "missing.vtk"), 1f, true).LineList);
        }

        [Fact]
        public void CloneCopiesTheLines()
        {
            Contour contour = new Contour(new GroundData(WritePyramid()), 1f, true, 1f);

            Contour clone = contour.Clone();

            Assert.Equal(contour.LineList.Count, clone.LineList.Count);
            for (int i = 0; i < contour.LineList.Count; i++)
            {
                ContourLine line = contour.LineList[i];
                ContourLine cloneLine = clone.LineList[i];
                // The clone must hold new line objects and new point arrays with equal contents.
                Assert.NotSame(line, cloneLine);
                Assert.NotSame(line.Points, cloneLine.Points);
                Assert.Equal(line.Points, cloneLine.Points);
                Assert.Equal(line.GroundHeight, cloneLine.GroundHeight);
                Assert.Equal(line.GroundHeightFromReference, cloneLine.GroundHeightFromReference);
                Assert.Equal(line.IsReferenceHeightLine, cloneLine.IsReferenceHeightLine);
            }
        }
    }
}
