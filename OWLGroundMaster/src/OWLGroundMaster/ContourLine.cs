/*
 * Holds one contour line as 2D points with its height values and flags. The paired Clone methods
 * copy it, the returning one creating a new object and filling it through the ref overload.
 */
using System.Drawing;

namespace OWLGroundMaster
{
    /// <summary>
    /// 等高線一本の情報のクラス
    /// </summary>
    public class ContourLine
    {
        /// <summary>等高線の情報となっている線を構成する点</summary>
        public PointF[] Points { get; set; }

        /// <summary>等高線の高さ</summary>
        public float GroundHeight { get; set; }

        /// <summary>等高線の求め方(全体 : 平面直角座標系原点からの高さ, 部分 : 基準点からの高さ)によって変化する高さ</summary>
        public float GroundHeightFromReference { get; set; }


        /// <summary>基準点上で求めた等高線か</summary>
        private bool isReferenceHeightLine = false;

        /// <summary>基準点上で求めた等高線かどうか</summary>
        public bool IsReferenceHeightLine { get { return this.isReferenceHeightLine; } set { this.isReferenceHeightLine = value; } }

        /// <summary>等高線が選択された格子に含まれているかどうかの配列</summary>
        public bool[] isIntoSelectedPolygon { get; set; }


        /// <summary>
        /// 等高線情報のクローンを作る
        /// </summary>
        /// <param name="cloneContourLine">関数を実行して出来たクローンの等高線</param>
        public void Clone(ref ContourLine cloneContourLine)
        {
            // 折れ線が存在する等高線なら
            if (this.Points != null)
            {
                int vertexCount = this.Points.Length;
                cloneContourLine.Points = new PointF[vertexCount];

                for (int i = 0; i < vertexCount; i++)
                {
                    // PointF is a struct, so copying the elements gives the clone an independent
                    // array.
                    cloneContourLine.Points[i] = this.Points[i];
                }
            }

            // 折れ線が存在しない等高線なら
            else
            {
                cloneContourLine.Points = null;
            }

            cloneContourLine.GroundHeight = this.GroundHeight;
            cloneContourLine.GroundHeightFromReference = this.GroundHeightFromReference;
            cloneContourLine.IsReferenceHeightLine = this.IsReferenceHeightLine;
            // The bool array is assigned by reference, so the clone and the original share it and
            // a change to one element shows in both.
            cloneContourLine.isIntoSelectedPolygon = this.isIntoSelectedPolygon;

            int CloneVariableNumber = 5; // メンバ変数の数

            // GetProperties counts the five public properties, not the private field; if the count
            // differs, a message from StringTable is shown.
            if (typeof(ContourLine).GetProperties().Length != CloneVariableNumber)
            {
                System.Windows.Forms.MessageBox.Show((string)ContourGeometry.StringTable.DecodeSegment92());
            }
        }

        /// <summary>
        /// 等高線情報のクローンを作る
        /// </summary>
        /// <returns>クローンの等高線</returns>
        public ContourLine Clone()
        {
            // The target must exist before the ref overload runs, since that overload writes into
            // it without creating it.
            ContourLine cloneContourLine = new ContourLine();
            this.Clone(ref cloneContourLine);

            return cloneContourLine;
        }
    }
}
