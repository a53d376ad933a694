namespace OWLGroundMaster
{
    using OpenTK;

    /// <summary>
    /// 地面の高さを求めるクラス
    /// </summary>
    public class GroundHeight
    {
        /// <summary>
        /// 地面の高さを求める。
        /// </summary>
        /// <param name="vtkFilePath">vtkファイルのパス</param>
        /// <param name="x">x座標</param>
        /// <param name="y">y座標</param>
        /// <returns>地面の高さ(求められない場合は0)</returns>
        public static float GetGroundHeight(string vtkFilePath, float x, float y)
        {
            // The success flag is dropped, so a returned 0 cannot be told apart from a failed
            // lookup; use the out overload when that matters.
            float groundHeight;
            CanGetGroundHeight(vtkFilePath, x, y, out groundHeight);

            return groundHeight;
        }

        /// <summary>
        /// 地面の高さを求める。
        /// </summary>
        /// <param name="groundData">地面モデルデータ</param>
        /// <param name="x">x座標</param>
        /// <param name="y">y座標</param>
        /// <returns>地面の高さ(求められない場合は0)</returns>
        public static float GetGroundHeight(GroundData groundData, float x, float y)
        {
            float groundHeight;
            CanGetGroundHeight(groundData, x, y, out groundHeight);

            return groundHeight;
        }

        /// <summary>
        /// 地面の高さを求められるかどうか
        /// </summary>
        /// <param name="vtkFilePath">vtkファイルのパス</param>
        /// <param name="x">x座標</param>
        /// <param name="y">y座標</param>
        /// <returns>地面の高さを求められるかどうか</returns>
        public static bool CanGetGroundHeight(string vtkFilePath, float x, float y)
        {
            float groundHeight;
            return CanGetGroundHeight(vtkFilePath, x, y, out groundHeight);
        }

        /// <summary>
        /// 地面の高さを求められるかどうか
        /// </summary>
        /// <param name="groundData">地面モデルデータ</param>
        /// <param name="x">x座標</param>
        /// <param name="y">y座標</param>
        /// <returns>地面の高さを求められるかどうか</returns>
        public static bool CanGetGroundHeight(GroundData groundData, float x, float y)
        {
            float groundHeight;
            return CanGetGroundHeight(groundData, x, y, out groundHeight);
        }

        /// <summary>
        /// 地面の高さを求められるかどうか
        /// </summary>
        /// <param name="vtkFilePath">vtkファイルのパス</param>
        /// <param name="x">x座標</param>
        /// <param name="y">y座標</param>
        /// <param name="groundHeight">地面の高さ</param>
        /// <returns>地面の高さを求められるかどうか</returns>
        public static bool CanGetGroundHeight(string vtkFilePath, float x, float y, out float groundHeight)
        {
            // A new GroundData is constructed from the path on every call; repeated queries can
            // pass one GroundData to the overload below instead.
            GroundData groundData = new GroundData(vtkFilePath);
            return CanGetGroundHeight(groundData, x, y, out groundHeight);
        }

        /// <summary>
        /// 地面の高さを求められるかどうか
        /// </summary>
        /// <param name="groundData">地面モデルデータ</param>
        /// <param name="x">x座標</param>
        /// <param name="y">y座標</param>
        /// <param name="groundHeight">地面の高さ</param>
        /// <returns>地面の高さを求められるかどうか</returns>
        public static bool CanGetGroundHeight(GroundData groundData, float x, float y, out float groundHeight)
        {
            // Assigned first so that groundHeight is 0 on every false return.
            groundHeight = 0f;
            if (!groundData.IsLoaded())
            {
                return false;
            }

            GroundVtk groundVtk = groundData.GroundVtkData;
            GroundBitmap groundBitmap = groundData.GroundBitmapData;
            // Maps (x, y) into the model's axes: x stays, y becomes negated z, and the vertical
            // component is 0 because it is the value being found. Example: (3, 5) becomes (3, 0,
            // -5).
            Vector3 position = new Vector3(x, 0f, -y); // 地面モデルの座標系での位置

            int triangleIndex = groundBitmap.GetTriangleIndex(groundVtk, position);
            // A negative index means no triangle was found for this position, and the height stays
            // 0.
            if (triangleIndex < 0)
            {
                return false;
            }

            groundHeight = GetHeightOnTriangle(groundVtk, position, triangleIndex);
            return true;
        }

        /// <summary>
        /// 指定した三角形の上での地面の高さを求める。
        /// </summary>
        /// <param name="groundVtk">地面モデル</param>
        /// <param name="position">位置</param>
        /// <param name="triangleIndex">三角形の番号</param>
        /// <returns>地面の高さ</returns>
        private static float GetHeightOnTriangle(GroundVtk groundVtk, Vector3 position, int triangleIndex)
        {
            // The height is taken from this triangle's vertices at the horizontal position.
            Vector3[] vertices = groundVtk.GetTriangleVertices(triangleIndex);
            float height = MathFunction.GetHeightAtPoint(vertices, position);

            return height;
        }
    }
}
