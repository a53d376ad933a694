/*
 * Stores one coordinate pair in a double array tagged with a GISCoordinateType, either
 * longitude/latitude or Mercator x/y. SetLonLatData and SetMercatorData, also reached through the
 * static Create methods, replace the tag and the array together; the Lon, Lat, Mx and My getters
 * go through getData, which returns NaN unless the stored tag matches the requested system. Clone
 * copies the array element by element, so the copy and the original do not share data.
 */
using System;

namespace OWLBasicClass
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class GpsMeasuredData
    {
        /// <summary>
        /// The enum values double as array positions, and the Set methods size the array from the
        /// enum's member count, so each array holds two elements.
        /// </summary>
        private enum LonLatDataItem
        {
            Lon = 0,
            Lat = 1,
        }
        private enum MercatorDataItem
        {
            Mx = 0,
            My = 1,
        }

        /// <summary>
        /// Holds the enum's default value until a Set method or the setter assigns one.
        /// </summary>
        private GISCoordinateType coordinateType;
        /// <summary>
        /// 座標系の種類
        /// </summary>
        public GISCoordinateType CoordinateType
        {
            get { return this.coordinateType; }
            set { this.coordinateType = value; }
        }

        /// <summary>
        /// Null until a Set method or the setter runs; until then the getters return NaN.
        /// </summary>
        private double[] data;
        /// <summary>
        /// 座標データを保持した配列
        /// </summary>
        public double[] Data
        {
            get { return this.data; }
            set { this.data = value; }
        }

        /// <summary>
        /// データ配列に保持した経度を得る。<br></br>
        /// 座標系が経緯線でない場合は<b>Double.NaN</b>を返す。
        /// </summary>
        public double Lon
        {
            get 
            {
                return this.getLonLatData(LonLatDataItem.Lon); 
            }
        }

        /// <summary>
        /// データ配列に保持した緯度を得る。<br></br>
        /// 座標系が経緯線でない場合は<b>Double.NaN</b>を返す。
        /// </summary>
        public double Lat
        {
            get
            {
                return this.getLonLatData(LonLatDataItem.Lat);
            }
        }

        /// <summary>
        /// データ配列に保持したメルカトル座標Xを得る。<br></br>
        /// 座標系がメルカトル座標系でない場合は<b>Double.NaN</b>を返す。
        /// </summary>
        public double Mx
        {
            get
            {
                return this.getMercatorData(MercatorDataItem.Mx);
            }
        }

        /// <summary>
        /// データ配列に保持したメルカトル座標Yを得る。<br></br>
        /// 座標系がメルカトル座標系でない場合は<b>Double.NaN</b>を返す。
        /// </summary>
        public double My
        {
            get
            {
                return this.getMercatorData(MercatorDataItem.My);
            }
        }

        /// <summary>
        /// このオブジェクトが保持している値が信頼できる値かどうか判定する
        /// </summary>
        /// <returns>信頼できる値なら<b>true</b>、信頼できないなら<b>false</b>を返す</returns>
        public bool IsUseable()
        {
            // Checks only that data is non-null: an array zeroed by SetAllZero, or one whose tag
            // differs from what the caller needs, still counts as usable.
            bool result = (this.data == null) ? false : true;

            return result;
        }

        /// <summary>
        ///  このオブジェクトのインスタンスを複製する
        /// </summary>
        /// <returns></returns>
        public GpsMeasuredData Clone()
        {
            GpsMeasuredData result = new GpsMeasuredData();

            result.CoordinateType = this.coordinateType;
            // With null data the clone also has null Data but keeps the coordinate type.
            if (this.data != null)
            {
                int arrayLength = this.data.Length;
                result.Data = new double[arrayLength];
                for (int index = 0; index < arrayLength; index++) 
                {
                    result.Data[index] = this.data[index];
                }
            }

            return result;
        }

        /// <summary>
        /// 経緯線でのデータ配列を生成する
        /// </summary>
        /// <param name="lon">経度</param>
        /// <param name="lat">緯度</param>
        /// <returns>経緯線座標系のGpsMeasuredDataオブジェクト</returns>
        public static GpsMeasuredData CreateLonLatData(double lon, double lat)
        {
            GpsMeasuredData result = new GpsMeasuredData();
            result.SetLonLatData(lon, lat);

            return result;
        }

        /// <summary>
        /// メルカトル座標でのデータ配列を生成する
        /// </summary>
        /// <param name="mx"></param>
        /// <param name="my"></param>
        /// <returns>メルカトル座標座標系のGpsMeasuredDataオブジェクト</returns>
        public static GpsMeasuredData CreateMercatorData(double mx, double my)
        {
            GpsMeasuredData result = new GpsMeasuredData();
            result.SetMercatorData(mx, my);

            return result;
        }

        /// <summary>
        /// Allocates a new array on each call, so an array obtained earlier through Data keeps its
        /// old values.
        /// </summary>
        public void SetLonLatData(double lon, double lat)
        {
            this.coordinateType = GISCoordinateType.LonLat;

            int l = (Enum.GetNames(typeof(LonLatDataItem))).Length;
            this.data = new double[l];
            this.data[(int)LonLatDataItem.Lon] = lon;
            this.data[(int)LonLatDataItem.Lat] = lat;
        }

        public void SetMercatorData(double mx, double my)
        {
            this.coordinateType = GISCoordinateType.Mercator;

            int l = (Enum.GetNames(typeof(MercatorDataItem))).Length;
            this.data = new double[l];
            this.data[(int)MercatorDataItem.Mx] = mx;
            this.data[(int)MercatorDataItem.My] = my;
        }

        /// <summary>
        /// Keeps the coordinate type and array length; a null or empty array is left unchanged.
        /// </summary>
        public void SetAllZero()
        {
            if (this.data == null || this.data.Length < 1)
            {
                return;
            }
            for (int i = 0; i < this.data.Length; i++)
            {
                this.data[i] = 0.0;
            }
        }
        
        private double getLonLatData(LonLatDataItem dataType)
        {
            return this.getData(GISCoordinateType.LonLat, (int)dataType);
        }

        private double getMercatorData(MercatorDataItem dataType)
        {
            return this.getData(GISCoordinateType.Mercator, (int)dataType);
        }

        /// <remarks>
        /// 座標系をGISCoordinateTypeで指定し、
        /// dataIndex番目を取り出す。
        /// </remarks>
        /// <param name="targetCoordinateType">得たい座標種類</param>
        /// <param name="dataIndex">0から始まるデータ列のインデックス</param>
        /// <returns>該当するデータ</returns>
        private double getData(GISCoordinateType targetCoordinateType, int dataIndex)
        {
            // Example: after SetMercatorData(100, 200), Mx returns 100 but Lon returns NaN because
            // the tags differ.
            if (this.coordinateType != targetCoordinateType || this.data == null)
            {
                return Double.NaN;
            }
            // dataIndex is not checked against the length, so if Data was given an array shorter
            // than two, asking for index 1 throws IndexOutOfRangeException.
            return this.data[dataIndex];
        }
    }
}
