/*
 * Draws the ground model's triangles seen from above, with x as pixel columns and z as pixel rows,
 * painting triangle i on black in a color whose RGB encodes i+1. GetTriangleIndex then finds the
 * triangle under a point by reading one pixel. The bounds stored by CreateBitmap are the origin
 * used by both drawing and lookup. Changing the pixel length disposes the image, and the next
 * lookup redraws it at the new size.
 */
namespace OWLGroundMaster
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using OpenTK;

    /// <summary>
    /// 地面モデルの三角形を色分けして描いた画像
    /// </summary>
    public class GroundBitmap
    {
        /// <summary>三角形を描いた画像</summary>
        private Bitmap bitmap;

        /// <summary>地面モデルのx座標の最小値</summary>
        private float minX;

        /// <summary>地面モデルのx座標の最大値</summary>
        private float maxX;

        /// <summary>地面モデルのz座標の最小値</summary>
        private float minZ;

        /// <summary>地面モデルのz座標の最大値</summary>
        private float maxZ;

        /// <summary>画像の1ピクセルあたりの長さ</summary>
        public float GroundBitmapOnePixelLength { get { return this.onePixelLength; } private set { this.onePixelLength = value; } }

        /// <summary>画像の1ピクセルあたりの長さ(default : 0.1)</summary>
        private float onePixelLength = 0.1f;

        /// <summary>
        /// 地面モデルから画像を作る。
        /// </summary>
        /// <param name="groundVtk">地面モデル</param>
        internal GroundBitmap(GroundVtk groundVtk)
        {
            CreateBitmap(groundVtk);
        }

        /// <summary>
        /// 地面モデルの三角形を、三角形の番号を表す色で塗った画像を作る。
        /// </summary>
        /// <param name="groundVtk">地面モデル</param>
        private void CreateBitmap(GroundVtk groundVtk)
        {
            if (groundVtk == null)
            {
                return;
            }

            float minX = groundVtk.PosMin.X;
            float maxX = groundVtk.PosMax.X;
            float minZ = groundVtk.PosMin.Z;
            float maxZ = groundVtk.PosMax.Z;

            this.minX = minX;
            this.minZ = minZ;
            this.maxX = maxX;
            this.maxZ = maxZ;

            float scale = 1f / GroundBitmapOnePixelLength; // 長さからピクセル数への倍率
            // With x from 0 to 50.05 at 0.1 per pixel, scale is 10 and width is (int)500.5 = 500
            // pixels; truncation drops a partial pixel at the far edge.
            int width = (int)(scale * (maxX - minX));
            int height = (int)(scale * (maxZ - minZ));

            this.bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            Graphics graphics = Graphics.FromImage(this.bitmap);
            // Black, color number 0, marks pixels that no triangle covers.
            graphics.FillRectangle(Brushes.Black, graphics.VisibleClipBounds);

            int colorIndex = 1; // 三角形を塗る色の番号(0は背景)
            int triangleCount = groundVtk.GetTriangleCount();
            for (int i = 0; i < triangleCount; i++)
            {
                Vector3[] vertices = groundVtk.GetTriangleVertices(i);
                PointF[] points = new PointF[3];

                for (int j = 0; j < points.Length; j++)
                {
                    float pixelX = scale * (vertices[j].X - minX);
                    float pixelY = scale * (vertices[j].Z - minZ);
                    points[j] = new PointF(pixelX, pixelY);
                }

                byte[] colorBytes = BitConverter.GetBytes(colorIndex);
                SolidBrush brush = new SolidBrush(Color.Black);
                // The low three bytes of the number become R, G and B: on a little-endian machine,
                // number 300 (0x12C) gives R=44, G=1, B=0. Alpha is 255, so the stored color reads
                // back unchanged.
                brush.Color = Color.FromArgb(255, colorBytes[0], colorBytes[1], colorBytes[2]);
                graphics.FillPolygon(brush, points);
                brush.Dispose();

                colorIndex++;
            }

            graphics.Dispose();
        }

        /// <summary>
        /// 位置の下にある三角形の番号を、画像の色から求める。
        /// </summary>
        /// <param name="groundVtk">地面モデル</param>
        /// <param name="position">地面モデルの座標系での位置</param>
        /// <returns>三角形の番号(三角形が無い場合は-1)</returns>
        internal int GetTriangleIndex(GroundVtk groundVtk, Vector3 position)
        {
            if (this.bitmap == null)
            {
                CreateBitmap(groundVtk); // 1ピクセルあたりの長さが変わったので描き直す
            }

            float scale = 1f / GroundBitmapOnePixelLength; // 長さからピクセル数への倍率
            // Floor rather than truncation, so a point just left of minX maps to -1 and is
            // rejected instead of landing in column 0.
            int pixelX = (int)Math.Floor(scale * (position.X - this.minX));
            int pixelY = (int)Math.Floor(scale * (position.Z - this.minZ));
            if (pixelX < 0 || pixelY < 0 || pixelX >= this.bitmap.Width || pixelY >= this.bitmap.Height)
            {
                return -1;
            }

            Color color = this.bitmap.GetPixel(pixelX, pixelY);
            // Reverses the encoding: R=44, G=1, B=0 gives 44 + 256 = 300, so triangle 299;
            // background gives 0 and therefore -1.
            int colorIndex = color.R | (color.G << 8) | (color.B << 16); // 三角形を塗った色の番号(0は背景)

            return colorIndex - 1;
        }

        /// <summary>
        /// 画像の1ピクセルあたりの長さを変更する。
        /// </summary>
        /// <param name="newOnePixelLength">新しい1ピクセルあたりの長さ</param>
        public void ChangeGroundBitmapOnePixelLength(float newOnePixelLength)
        {
            GroundBitmapOnePixelLength = newOnePixelLength;

            // 画像は次に三角形の番号を求めるときに、新しい長さで描き直す
            this.bitmap?.Dispose();
            // A null bitmap is what makes GetTriangleIndex redraw it.
            this.bitmap = null;
        }
    }
}
