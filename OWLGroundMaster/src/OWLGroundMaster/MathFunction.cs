/*
 * Finds the height (Y) of a triangle surface at a point, using only the point's X and Z.
 * GetHeightAtPoint first tests the point against the line through each edge in the XZ plane and
 * interpolates along the first edge it lies on; otherwise it interpolates inside the triangle
 * using XZ-plane cross products.
 */
using OpenTK;

namespace OWLGroundMaster
{
    public class MathFunction
    {
        internal static float GetHeightAtPoint(Vector3[] tri, Vector3 pos)
        {
            float rV;

            var segment0 = new Vector3[] { tri[0], tri[1] };
            var segment1 = new Vector3[] { tri[1], tri[2] };
            var segment2 = new Vector3[] { tri[2], tri[0] };

            // Each test uses the infinite line through an edge, not the bounded segment, so a
            // point in line with an edge but beyond its vertices is also sent to GetHeightOnEdge;
            // edges are tried in order 0, 1, 2.
            bool isSegment0 = IsCollinear(segment0, pos);
            bool isSegment1 = IsCollinear(segment1, pos);
            bool isSegment2 = IsCollinear(segment2, pos);

            if (isSegment0)
            {
                rV = GetHeightOnEdge(segment0, pos);
                return rV;
            }

            if (isSegment1)
            {
                rV = GetHeightOnEdge(segment1, pos);
                return rV;
            }

            if (isSegment2)
            {
                rV = GetHeightOnEdge(segment2, pos);
                return rV;
            }

            rV = GetHeightInTriangle(tri, pos);
            return rV;
        }
        /// <summary>
        /// crossLength2 is the signed XZ cross product of the edge and the point's offset from its
        /// start; the 1e-6 tolerance is absolute, in coordinate units, and is not scaled by edge
        /// length.
        /// </summary>
        internal static bool IsCollinear(Vector3[] segs, Vector3 pos, out float crossLength2)
        {
            Vector3 s = segs[1] - segs[0];
            Vector3 s2 = pos - segs[0];

            //3次元イメージ　三角形の垂直ベクトル同士の長さが０に近ければ、点とベクトルは一致していると判断する
            crossLength2 = (s.X * s2.Z - s.Z * s2.X);
            bool rV = System.Math.Abs(crossLength2) < 1e-6;

            return rV;
        }
        internal static bool IsCollinear(Vector3[] segs, Vector3 pos)
        {
            float crossLength2;

            return IsCollinear(segs, pos, out crossLength2);
        }
        internal static float GetHeightOnEdge(Vector3[] segs, Vector3 pos)
        {
            float rV;

            Vector3 s = segs[1] - segs[0];
            // An edge with almost no X extent is interpolated along Z instead, to avoid dividing
            // by a near-zero X; for example, edge (0,1,0)–(2,3,0) with pos.X 1 gives 1 + 1 × 1 =
            // 2.
            if (System.Math.Abs(s.X) < 1e-6)
            {
                float fx = s.Y / s.Z;
                rV = segs[0].Y + fx * (pos.Z - segs[0].Z);
            }
            else
            {
                float fx = s.Y / s.X;
                rV = segs[0].Y + fx * (pos.X - segs[0].X);
            }

            return rV;
        }
        /// <summary>
        /// The triangle must have non-zero area in the XZ plane, because the Y components of C0 and
        /// C1 are used as divisors.
        /// </summary>
        internal static float GetHeightInTriangle(Vector3[] tri, Vector3 pos)
        {
            // 三角形の辺ベクトルと点へのベクトルの外積を求める
            Vector3 E0 = CrossProduct(tri[2] - tri[0], pos - tri[0]);
            Vector3 E1 = CrossProduct(tri[1] - tri[0], pos - tri[0]);
            Vector3 C0 = CrossProduct(tri[2] - tri[0], tri[1] - tri[0]);
            Vector3 C1 = CrossProduct(tri[1] - tri[0], tri[2] - tri[0]);

            //　選択した点から二つの三角形の辺ベクトルを固定値の二つの辺ベクトルで割ったもの
            float ratio = E0.Y / C0.Y;
            float ratio2 = E1.Y / C1.Y;

            // 固定値の高さから、三角形の辺ベクトルの値と物理値で垂直軸（高さ）で掛け合わせたものを足す
            Vector3 sa1 = tri[1] - tri[0];
            Vector3 sa2 = tri[2] - tri[0];
            // For example, tri (0,0,0), (1,10,0), (0,20,1) with pos (0.5, any, 0.5) gives a = b =
            // 0.5, an offset of 5 + 10, and a height of 15.
            float offset = ratio * sa1.Y + ratio2 * sa2.Y;
            float rV = tri[0].Y + offset;

            return rV;
        }
        internal static Vector3 CrossProduct(Vector3 vec0, Vector3 vec1)
        {
            Vector3 rV;

            float x = (vec0.Y * vec1.Z - vec0.Z * vec1.Y);
            float y = (vec0.Z * vec1.X - vec0.X * vec1.Z);
            float z = (vec0.X * vec1.Y - vec0.Y * vec1.X);

            rV = new Vector3(x, y, z);

            return rV;
        }
    }
}
