/*
 * Holds one height-and-diameter sample with its measured diameter, X/Y/Z position and LAS-related
 * values. The four string properties carry XmlIgnore, so XmlSerializer writes only the numeric
 * values. The eight-argument constructor chains to the six-argument one and then adds LasSigma and
 * LasDstLv.
 */
using System.Xml.Serialization;

namespace OWLBasicClass
{
    /// <summary>高さと直径</summary>
    public class TakasaChokei
    {
        /// <summary>高さ</summary>
        public float Takasa { get; set; }
        /// <summary>直径</summary>
        public float Chokei { get; set; }
        /// <summary>実測直径</summary>
        public float JissokuChokei { get; set; }
        /// <summary>X座標</summary>
        public float X { get; set; }
        /// <summary>Y座標</summary>
        public float Y { get; set; }
        /// <summary>Z座標</summary>
        public float Z { get; set; }

        public double LasSigma { get; set; }

        /// <summary>
        /// Declared double here, while Ryuboku.LasDstLv is an int, so copying between them needs a
        /// conversion.
        /// </summary>
        public double LasDstLv { get; set; }

        /// <summary>
        /// This and the other string properties are skipped by XmlSerializer, so after a round trip
        /// through XML they come back null.
        /// </summary>
        [XmlIgnore]
        public string ChokeiSa { get; set; }

        [XmlIgnore]
        public string TakasaString { get; set; }

        [XmlIgnore]
        public string ChokeiString { get; set; }

        [XmlIgnore]
        public string JissokuChokeiString { get; set; }

        /// <summary>コンストラクタ</summary>
        public TakasaChokei()
        {
        }

        /// <summary>コンストラクタ</summary>
        public TakasaChokei(float takasa, float chokei, float jissokuChokei, float x, float y, float z)
        {
            this.Takasa = takasa;
            this.Chokei = chokei;
            this.JissokuChokei = jissokuChokei;
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        /// <summary>コンストラクタ</summary>
        public TakasaChokei(float takasa, float chokei, float jissokuChokei, float x, float y, float z, double lasSigma, double lasDstLv)
            : this(takasa, chokei, jissokuChokei, x, y, z)
        {
            // Runs after the chained constructor has set the height, diameters and position.
            this.LasSigma = lasSigma;
            this.LasDstLv = lasDstLv;
        }
    }
}
