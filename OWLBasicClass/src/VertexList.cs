/*
 * Holds a single point rather than a collection. It keeps planar PosX/PosY as floats, Lon/Lat and
 * Mx/My as doubles, plus Height, SeaLevel and a Comment. The properties store values as given,
 * with no conversion or validation between the coordinate pairs. The two-value constructor fills
 * only the planar position.
 */
namespace OWLBasicClass
{
    /// <summary>頂点</summary>
    public class VertexList
    {
        /// <summary>X座標</summary>
        private float posX;
        /// <summary>Y座標</summary>
        private float posY;
        /// <summary>経度</summary>
        private double lon;
        /// <summary>緯度</summary>
        private double lat;
        /// <summary>X座標(可変の緯度・経度)</summary>
        private double mx;
        /// <summary>Y座標(可変の緯度・経度)</summary>
        private double my;
        /// <summary>高さ</summary>
        private float height;
        /// <summary>海面高度（m）</summary>
        private double seaLevel;
        /// <summary>備考</summary>
        private string comment = string.Empty;

        /// <summary>X座標</summary>
        public float PosX
        {
            get { return this.posX; }
            set { this.posX = value; }
        }

        /// <summary>Y座標</summary>
        public float PosY
        {
            get { return this.posY; }
            set { this.posY = value; }
        }

        /// <summary>経度</summary>
        public double Lon
        {
            get { return this.lon; }
            set { this.lon = value; }
        }

        /// <summary>緯度</summary>
        public double Lat
        {
            get { return this.lat; }
            set { this.lat = value; }
        }

        /// <summary>X座標(可変の緯度・経度)</summary>
        public double Mx
        {
            get { return this.mx; }
            set { this.mx = value; }
        }

        /// <summary>Y座標(可変の緯度・経度)</summary>
        public double My
        {
            get { return this.my; }
            set { this.my = value; }
        }

        /// <summary>高さ</summary>
        public float Height
        {
            get { return this.height; }
            set { this.height = value; }
        }

        /// <summary>海面高度（m）</summary>
        public double SeaLevel
        {
            get { return this.seaLevel; }
            set { this.seaLevel = value; }
        }

        /// <summary>備考</summary>
        public string Comment
        {
            get { return this.comment; }
            // Stored without the 64-character cap that Ryuboku.Comment applies. Null is accepted
            // as well.
            set { this.comment = value; }
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="posX">X座標</param>
        /// <param name="posY">Y座標</param>
        public VertexList(float posX, float posY)
        {
            // Goes through the property setters, which only assign the fields. Every other member
            // keeps its default: 0 for the numbers and an empty string for Comment.
            this.PosX = posX;
            this.PosY = posY;
        }

        /// <summary>コンストラクタ</summary>
        public VertexList()
        {
        }
    }
}
