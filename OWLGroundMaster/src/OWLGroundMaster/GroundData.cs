/*
 * Pairs a ground model read from a vtk file with the triangle image built from it, and setting the
 * model rebuilds the image. If the file does not load as valid, both stay null and IsLoaded
 * returns false.
 */
namespace OWLGroundMaster
{
    /// <summary>
    /// 地面モデルデータ
    /// </summary>
    public class GroundData
    {
        /// <summary>地面モデル</summary>
        private GroundVtk groundVtkData;

        /// <summary>地面モデル(設定すると画像も作り直す)</summary>
        public GroundVtk GroundVtkData
        {
            get { return this.groundVtkData; }
            private set
            {
                this.groundVtkData = value;
                // The image depends on the model's bounds and triangles, so it is rebuilt whenever
                // the model is set.
                GroundBitmapData = new GroundBitmap(this.groundVtkData);
            }
        }

        /// <summary>地面モデルの三角形を描いた画像</summary>
        public GroundBitmap GroundBitmapData { get; private set; }

        /// <summary>
        /// vtkファイルから地面モデルデータを読み込む。
        /// </summary>
        /// <param name="vtkFilePath">vtkファイルのパス</param>
        public GroundData(string vtkFilePath)
        {
            GroundVtk groundVtk = new GroundVtk(vtkFilePath);
            // An invalid model is never stored, so no image is built for it.
            if (!groundVtk.IsValid())
            {
                return;
            }

            GroundVtkData = groundVtk;
        }

        /// <summary>
        /// 地面モデルと画像が読み込まれているかどうか
        /// </summary>
        /// <returns>読み込まれているかどうか</returns>
        internal bool IsLoaded()
        {
            if (GroundVtkData == null || GroundBitmapData == null)
            {
                return false;
            }

            return true;
        }
    }
}
