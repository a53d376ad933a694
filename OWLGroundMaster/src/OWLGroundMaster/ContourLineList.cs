/*
 * Turns a loaded ground model into contour lines at regular height steps. For each level, every
 * triangle is checked edge by edge for crossings, and a triangle crossed at exactly two separate
 * points gives one segment. The segments are either joined by GetPolyLineList and filtered by
 * ContourIgnoredLength, or kept as two-point lines. Each line is projected onto the plan as (X,
 * -Z) and tagged with its height, its height from the reference point and whether it is the
 * reference level.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace OWLGroundMaster
{
    using OpenTK;
    using ContourGeometry;

    /// <summary>
    /// 等高線情報クラス(等高線の算出)
    /// </summary>
    public partial class Contour
    {
        /// <summary>
        /// 地面モデルから等高線を求める。
        /// </summary>
        /// <param name="groundData">地面モデルデータ</param>
        /// <param name="contourInterval">等高線の間隔</param>
        /// <param name="isPolyLine">求めた等高線を折れ線に変換するかどうか</param>
        /// <param name="referencePointGroundHeight">基準点上での標高(nullなら平面直角座標系原点からの高さ)</param>
        /// <returns>等高線</returns>
        private List<ContourLine> GetListContourLine(GroundData groundData, float contourInterval, bool isPolyLine, float? referencePointGroundHeight)
        {
            List<ContourLine> contourLines = new List<ContourLine>();
            // An unloaded model or a non-positive interval gives an empty list; this also keeps
            // the divisions below from using a zero interval.
            if (!groundData.IsLoaded() || contourInterval <= 0f)
            {
                return contourLines;
            }

            GroundVtk groundVtk = groundData.GroundVtkData;
            float baseHeight = referencePointGroundHeight ?? 0f; // 等高線の基準の高さ
            // Levels cover the whole steps inside the model's height range, counted from
            // baseHeight; e.g. base 0.5, heights 0 to 5 and interval 1 give steps 0 to 4, that is
            // levels 0.5 to 4.5.
            int minStep = (int)Math.Ceiling((groundVtk.PosMin.Y - baseHeight) / contourInterval);
            int maxStep = (int)Math.Floor((groundVtk.PosMax.Y - baseHeight) / contourInterval);
            int triangleCount = groundVtk.GetTriangleCount();

            for (int step = minStep; step <= maxStep; step++)
            {
                float height = baseHeight + step * contourInterval; // 等高線の高さ

                // 等高線が通過する三角形ごとに線分を求める
                List<LineSegment> segments = new List<LineSegment>();
                for (int i = 0; i < triangleCount; i++)
                {
                    Vector3[] vertices = groundVtk.GetTriangleVertices(i);
                    List<Vector3> elements = new List<Vector3>(); // 辺と等高線の交点

                    for (int j = 0; j < vertices.Length; j++)
                    {
                        int next = (j + 1) % vertices.Length;
                        // Compare fixes which end of the edge is treated as low and which as high,
                        // for both the crossing test and GetContourLineElement.
                        int lowVertexIndex = (Compare(vertices[j], vertices[next]) < 0) ? j : next;
                        int highVertexIndex = (lowVertexIndex == j) ? next : j;

                        // Half-open test: the low end must be strictly below the level and the
                        // high end at or above it, so an edge lying wholly on the level is never
                        // counted.
                        if (vertices[lowVertexIndex].Y < height && vertices[highVertexIndex].Y >= height)
                        {
                            elements.Add(GetContourLineElement(vertices, lowVertexIndex, highVertexIndex, height));
                        }
                    }

                    // Only a pair of points that IsNearlyMatch does not match becomes a segment,
                    // and the triangle index is kept with it.
                    if (elements.Count == 2 && !IsNearlyMatch(elements[0], elements[1]))
                    {
                        segments.Add(new LineSegment(i, elements.ToArray()));
                    }
                }

                List<Vector3[]> lines;
                if (isPolyLine)
                {
                    lines = GetPolyLineList(segments).FindAll(polyLine => GetLength(polyLine) >= ContourIgnoredLength);
                }
                else
                {
                    lines = segments.Select(segment => new Vector3[] { segment.LeftVertex, segment.RightVertex }).ToList();
                }

                foreach (Vector3[] line in lines)
                {
                    ContourLine contourLine = new ContourLine();
                    // The model's Y is height, so the plan point takes X and the negated Z.
                    contourLine.Points = line.Select(vertex => new PointF(vertex.X, -vertex.Z)).ToArray();
                    contourLine.GroundHeight = height;
                    contourLine.GroundHeightFromReference = referencePointGroundHeight.HasValue ? height - baseHeight : height;
                    // Step 0 is the level lying exactly at the reference height.
                    contourLine.IsReferenceHeightLine = referencePointGroundHeight.HasValue && step == 0;

                    contourLines.Add(contourLine);
                }
            }

            return contourLines;
        }

        /// <summary>
        /// 折れ線の長さを求める。
        /// </summary>
        /// <param name="polyLine">折れ線</param>
        /// <returns>折れ線の長さ</returns>
        private static float GetLength(Vector3[] polyLine)
        {
            float length = 0f;
            // Sums the lengths of consecutive pieces, so an array of zero or one point gives 0.
            for (int i = 1; i < polyLine.Length; i++)
            {
                length += (polyLine[i] - polyLine[i - 1]).Length;
            }

            return length;
        }
    }
}
