/*
 * Describes a height range by LowestHeight and HeightDifference, with HighestHeight computed as
 * their sum. Because HighestHeight is XmlIgnore, only the two stored values are serialized. The
 * MIN/MAX constants give the intended bounds, but the setters store any value without applying
 * them. Clone copies both values into a new, independent instance.
 */
using System;
using System.Xml.Serialization;

namespace OWLBasicClass
{
    /// <summary>梢頭部の計算範囲</summary>
    [Serializable]
    public class YadakaCalcRange
    {
        /// <summary>最低高さ 最小値</summary>
        public static readonly float LOWEST_HEIGHT_MIN = 0f;
        /// <summary>最低高さ 最大値</summary>
        public static readonly float LOWEST_HEIGHT_MAX = 100f;
        /// <summary>高さの差 最小値</summary>
        public static readonly float HEIGHT_DIFFERENCE_MIN = 0.1f;
        /// <summary>高さの差 最大値</summary>
        public static readonly float HEIGHT_DIFFERENCE_MAX = LOWEST_HEIGHT_MAX - LOWEST_HEIGHT_MIN;
        /// <summary>高さの表示書式</summary>
        public static readonly string HEIGHT_TEXT_FORNAT = "0.0";

        /// <summary>最低高さ</summary>
        private float lowestHeight = 0.5f;
        /// <summary>高さの差</summary>
        private float heightDifference = 5.5f;

        /// <summary>最高高さ</summary>
        [XmlIgnore]
        public float HighestHeight
        {
            // Derived on each read, so with the defaults 0.5 and 5.5 it returns 6.0. It always
            // follows later changes to either stored value.
            get { return this.LowestHeight + this.HeightDifference; }
        }

        /// <summary>最低高さ</summary>
        public float LowestHeight
        {
            get { return this.lowestHeight; }
            set { this.lowestHeight = value; }
        }

        /// <summary>高さの差</summary>
        public float HeightDifference
        {
            get { return this.heightDifference; }
            set { this.heightDifference = value; }
        }

        /// <summary>コンストラクタ</summary>
        public YadakaCalcRange()
        {
        }

        /// <summary>複製</summary>
        public YadakaCalcRange Clone()
        {
            // Both values are floats, so the copy shares no state with the original.
            return new YadakaCalcRange()
            {
                LowestHeight = this.LowestHeight,
                HeightDifference = this.HeightDifference
            };
        }

        /// <summary>最低高さの表示文字列</summary>
        public string GetLowestHeightText()
        {
            return toHeightText(this.LowestHeight);
        }

        /// <summary>高さの差の表示文字列</summary>
        public string GetHeightDifferenceText()
        {
            return toHeightText(this.HeightDifference);
        }

        /// <summary>
        /// The custom "0.0" format gives one decimal place and uses the current culture's decimal
        /// separator.
        /// </summary>
        private static string toHeightText(float value)
        {
            return value.ToString(HEIGHT_TEXT_FORNAT);
        }

        /// <summary>高さの表示文字列の最大長</summary>
        public static int GetHeightTextMaxLength()
        {
            // Measures the widest allowed lowest height, 100, formatted as "100.0", which is 5
            // characters.
            return toHeightText(LOWEST_HEIGHT_MAX).Length;
        }
    }
}
