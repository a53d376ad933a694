/*
 * Holds one straight piece of a contour taken from a face of the ground model, numbered by
 * HeightIndex. Its ends are ordered so LeftVertex has the smaller x, which is the order
 * Contour.GetPolyLineList sorts and chains on.
 */
namespace ContourGeometry
{
    using System;
    using OpenTK;

    /// <summary>
    /// 等高線を構成する線分を表すクラス
    /// </summary>
    internal class LineSegment
    {
        /// <summary>線分がx方向にほぼ延びていないかどうか</summary>
        private bool isVertical = false;


        /// <summary>地面モデルの面の番号</summary>
        internal int HeightIndex { get; private set; }

        /// <summary>線分の左側(x座標が小さい側)の頂点</summary>
        internal Vector3 LeftVertex { get; private set; }

        /// <summary>線分の右側(x座標が大きい側)の頂点</summary>
        internal Vector3 RightVertex { get; private set; }

        /// <summary>線分がx方向にほぼ延びていないかどうか</summary>
        internal bool IsVertical { get { return this.isVertical; } private set { this.isVertical = value; } }


        /// <summary>
        /// 線分を作る。左右の頂点はx座標の小さい方が左になるように並べる。
        /// </summary>
        /// <param name="heightIndex">地面モデルの面の番号</param>
        /// <param name="lineSegmentVertices">線分の両端の頂点</param>
        public LineSegment(int heightIndex, Vector3[] lineSegmentVertices)
        {
            // With fewer than two vertices the constructor returns at once, leaving HeightIndex at
            // 0, both vertices at the zero vector and IsVertical false.
            if (lineSegmentVertices.Length < 2)
            {
                return;
            }

            this.HeightIndex = heightIndex;

            LeftVertex = lineSegmentVertices[0];
            RightVertex = lineSegmentVertices[1];

            // 想定される入力時の頂点の並び順と違っていた場合、左右を入れ替える
            Vector3 leftVertexToRightVertex = RightVertex - LeftVertex; // 左の頂点から右の頂点へのベクトル
            if (leftVertexToRightVertex.X < 0)
            {
                Vector3 swap = LeftVertex;
                LeftVertex = RightVertex;
                RightVertex = swap;
            }

            // This uses the difference taken before any swap, so its absolute value is the x
            // extent either way; ends at x 3.0 and 3.0000004 differ by 4e-7, so the segment is
            // marked vertical.
            if (Math.Abs(leftVertexToRightVertex.X) < 1e-6) // x方向の長さがほぼ0の場合
            {
                IsVertical = true;
            }
        }
    }
}
