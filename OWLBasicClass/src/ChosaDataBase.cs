/*
 * Holds the state of one data set as read-write properties: location lists, planar coordinate
 * lists, the Ryuboku list, the Kui list, three groups of integer filter bounds, map angles and
 * assorted flags and strings, each backed by a private field with a default. Every setter stores
 * the value as given, without validation or copying, so callers share the list and array instances
 * they pass in or read out. The count and min/max methods all walk RyubokuList and decide
 * inclusion through each item's IsDeleted, IsSelected and IsFilter calls, so their results change
 * as those items change. Only GetRyubokuCountExceptDeleted returns early on a null RyubokuList;
 * the others enumerate it directly and need it non-null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace OWLBasicClass
{
    public class ChosaDataBase
    {
        /// <summary>
        /// No initializer, so it is 0 until set; it is separate from the Version property further
        /// down, and nothing in this class relates the two.
        /// </summary>
        private int dataVersion;
        public int DataVersion
        {
            get { return dataVersion; }
            set { dataVersion = value; }
        }

        /// <summary>
        /// Evaluated when the instance is constructed, so it holds the local creation time until
        /// the setter replaces it.
        /// </summary>
        private DateTime createDate = DateTime.Now;
        public DateTime CreateDate
        {
            get { return createDate; }
            set { createDate = value; }
        }

        private int saveAccess;
        public int SaveAccess
        {
            get { return saveAccess; }
            set { saveAccess = value; }
        }

        private string dataName = string.Empty;
        public string DataName
        {
            get { return dataName; }
            set { dataName = value; }
        }

        /// <summary>
        /// Starts as an empty dictionary, so keys can be added without a null check as long as the
        /// setter has not been given null.
        /// </summary>
        private SerializableDictionary<string, string> optionData = new SerializableDictionary<string, string>();

        public SerializableDictionary<string, string> OptionData
        {
            get { return optionData; }
            set { optionData = value; }
        }
        private List<string> useMeasureFilename = new List<string>();

        public List<string> UseMeasureFilename
        {
            get { return useMeasureFilename; }
            set { useMeasureFilename = value; }
        }
		/// <summary>
		/// 有効な林班位置リスト
		/// </summary>
        private List<GpsData> lonLatList = new List<GpsData>();

        /// <summary>
        /// LonLatList and LonLatListOriginal are independent lists; nothing here copies entries
        /// between them or keeps one a subset of the other.
        /// </summary>
        public List<GpsData> LonLatList
        {
            get { return lonLatList; }
            set { lonLatList = value; }
        }
		/// <summary>
		/// 林班位置リスト（すべての測定位置を含む。未使用の測定データ含む）
		/// </summary>
        private List<GpsData> lonLatListOriginal = new List<GpsData>();

        public List<GpsData> LonLatListOriginal
        {
            get { return lonLatListOriginal; }
            set { lonLatListOriginal = value; }
        }
		/// <summary>
		/// 平面x,y
		/// </summary>
        private List<PointF> xyList = new List<PointF>();

        /// <summary>
        /// XyList and ZList are separate lists, and no code here keeps their lengths equal or pairs
        /// their entries by index.
        /// </summary>
        public List<PointF> XyList
        {
            get { return xyList; }
            set { xyList = value; }
        }
		/// <summary>
		/// 平面z
		/// </summary>
        private List<float> zList = new List<float>();

        public List<float> ZList
        {
            get { return zList; }
            set { zList = value; }
        }

        private List<Ryuboku> ryubokuList = new List<Ryuboku>();

        public List<Ryuboku> RyubokuList
        {
            get { return ryubokuList; }
            set { ryubokuList = value; }
        }

        private List<PointF> ryubokuSelectVertexList = new List<PointF>();

        public List<PointF> RyubokuSelectVertexList
        {
            get { return ryubokuSelectVertexList; }
            set { ryubokuSelectVertexList = value; }
        }

        private List<VertexList> ryubokuSelectVertexListEx = new List<VertexList>();

        /// <summary>
        /// Holds VertexList objects alongside the plain PointF list in RyubokuSelectVertexList;
        /// this class does not keep the two in step.
        /// </summary>
        public List<VertexList> RyubokuSelectVertexListEx
        {
            get { return ryubokuSelectVertexListEx; }
            set { ryubokuSelectVertexListEx = value; }
        }

        private bool isProjectionAreaInput = false;

        public bool IsProjectionAreaInput
        {
            get { return isProjectionAreaInput; }
            set { isProjectionAreaInput = value; }
        }

        /// <summary>
        /// Width and height start at 0.0, and nothing here ties them to IsProjectionAreaInput.
        /// </summary>
        private double projectionAreaInputWidth = 0.0;
        public double ProjectionAreaInputWidth
        {
            get { return projectionAreaInputWidth; }
            set { projectionAreaInputWidth = value; }
        }

        private double projectionAreaInputHeight = 0.0;
        public double ProjectionAreaInputHeight
        {
            get { return projectionAreaInputHeight; }
            set { projectionAreaInputHeight = value; }
        }

        private double mapAngle = 0.0;

        public double MapAngle
        {
            get { return mapAngle; }
            set { mapAngle = value; }
        }

        private double usedDBH = 0.0;
        public double UsedDBH
        {
            get { return usedDBH; }
            set { usedDBH = value; }
        }

        /// <summary>
        /// Starts as double.NaN instead of 0, so a comparison such as GroundOffset &gt; 0 is false
        /// until a value is assigned; test it with double.IsNaN.
        /// </summary>
        private double groundOffset = double.NaN;
        public double GroundOffset
        {
            get { return this.groundOffset; }
            set { this.groundOffset = value; }
        }

        private bool isEnableChokeiFilter = false;
        public bool IsEnableChokeiFilter
        {
            get { return isEnableChokeiFilter; }
            set { isEnableChokeiFilter = value; }
        }

        /// <summary>
        /// The bounds in this group and in the Jyuko and Yadaka groups below all start at -1, and
        /// nothing in this class checks their order or relates Min/Max to Minimum/Maximum or to the
        /// matching IsEnable flag.
        /// </summary>
        private int chokeiFilterMin = -1;
        public int ChokeiFilterMin
        {
            get { return chokeiFilterMin; }
            set { chokeiFilterMin = value; }
        }

        private int chokeiFilterMax = -1;
        public int ChokeiFilterMax
        {
            get { return chokeiFilterMax; }
            set { chokeiFilterMax = value; }
        }

        private int chokeiFilterMaximum = -1;
        public int ChokeiFilterMaximum
        {
            get { return chokeiFilterMaximum; }
            set { chokeiFilterMaximum = value; }
        }

        private int chokeiFilterMinimum = -1;
        public int ChokeiFilterMinimum
        {
            get { return chokeiFilterMinimum; }
            set { chokeiFilterMinimum = value; }
        }

        private bool isEnableJyukoFilter = false;
        public bool IsEnableJyukoFilter
        {
            get { return isEnableJyukoFilter; }
            set { isEnableJyukoFilter = value; }
        }

        private int jyukoFilterMin = -1;
        public int JyukoFilterMin
        {
            get { return jyukoFilterMin; }
            set { jyukoFilterMin = value; }
        }

        private int jyukoFilterMax = -1;
        public int JyukoFilterMax
        {
            get { return jyukoFilterMax; }
            set { jyukoFilterMax = value; }
        }

        private int jyukoFilterMaximum = -1;
        public int JyukoFilterMaximum
        {
            get { return jyukoFilterMaximum; }
            set { jyukoFilterMaximum = value; }
        }

        private int jyukoFilterMinimum = -1;
        public int JyukoFilterMinimum
        {
            get { return jyukoFilterMinimum; }
            set { jyukoFilterMinimum = value; }
        }

        private bool isEnableYadakaFilter = false;
        public bool IsEnableYadakaFilter
        {
            get { return isEnableYadakaFilter; }
            set { isEnableYadakaFilter = value; }
        }

        private int yadakaFilterMin = -1;
        public int YadakaFilterMin
        {
            get { return yadakaFilterMin; }
            set { yadakaFilterMin = value; }
        }

        private int yadakaFilterMax = -1;
        public int YadakaFilterMax
        {
            get { return yadakaFilterMax; }
            set { yadakaFilterMax = value; }
        }

        private int yadakaFilterMaximum = -1;
        public int YadakaFilterMaximum
        {
            get { return yadakaFilterMaximum; }
            set { yadakaFilterMaximum = value; }
        }

        private int yadakaFilterMinimum = -1;
        public int YadakaFilterMinimum
        {
            get { return yadakaFilterMinimum; }
            set { yadakaFilterMinimum = value; }
        }

        private bool useKatuyaku = false;
        public bool UseKatuyaku
        {
            get { return useKatuyaku; }
            set { useKatuyaku = value; }
        }

        /// <summary>
        /// GetChokeiMinMax casts this int to Ryuboku.KatuyakuType, so it needs to hold a value of
        /// that enum; the default 1 selects whichever member has the value 1.
        /// </summary>
        private int useKatuyakuType = 1;
        public int UseKatuyakuType
        {
            get { return useKatuyakuType; }
            set { useKatuyakuType = value; }
        }
        
        private int owlNoShowType;
        public int OwlNoShowType
        {
            get { return owlNoShowType; }
            set { owlNoShowType = value; }
        }

        private List<Kui> kuiList = new List<Kui>();

        public List<Kui> KuiList
        {
            get { return kuiList; }
            set { kuiList = value; }
        }

        private string prefecture = string.Empty;

        public string Prefecture
        {
            get { return prefecture; }
            set { prefecture = value; }
        }

        private double selectedFeatureArea = 0.0;
        public double SelectedFeatureArea
        {
            get { return selectedFeatureArea; }
            set { selectedFeatureArea = value; }
        }

        private string city = string.Empty;

        public string City
        {
            get { return city; }
            set { city = value; }
        }

        private int version;
        public int Version
        {
            get { return version; }
            set { version = value; }
        }

        private bool showDeleteRyuboku = true;

        public bool ShowDeleteRyuboku
        {
            get { return showDeleteRyuboku; }
            set { showDeleteRyuboku = value; }
        }
        
        /// <summary>
        /// 選択レーザスキャナ端末位置名のリスト
        /// </summary>
        private List<string> selectedScanPosNameList = new List<string>();

        public List<string> SelectedScanPosNameList
        {
            get { return this.selectedScanPosNameList; }
            set { this.selectedScanPosNameList = value; }
        }

        /// <summary>
        /// 樹高補正パラメータの樹種選択
        /// </summary>
        private string jyukoHoseiParameterJyushSelect = string.Empty;

        public string JyukoHoseiParameterJyushSelect
        {
            get { return jyukoHoseiParameterJyushSelect; }
            set { jyukoHoseiParameterJyushSelect = value; }
        }

        private bool useHoseiJyuko = false;

        public bool UseHoseiJyuko
        {
            get { return useHoseiJyuko; }
            set { useHoseiJyuko = value; }
        }

        private bool enableJyukoHoseiKinou = false;

        public bool EnableJyukoHoseiKinou
        {
            get { return enableJyukoHoseiKinou; }
            set { enableJyukoHoseiKinou = value; }
        }

        private string jyukoHoseiCalcParameter = string.Empty;

        public string JyukoHoseiCalcParameter
        {
            get { return jyukoHoseiCalcParameter; }
            set { jyukoHoseiCalcParameter = value; }
        }
        /// <summary>
        /// LAS変換あり
        /// </summary>
        private bool isLASConvert = false;

        public bool IsLASConvert
        {
            get { return isLASConvert; }
            set { isLASConvert = value; }
        }

        private bool isLASConvertForAjiko = false;

        public bool IsLASConvertForAjiko
        {
            get { return isLASConvertForAjiko; }
            set { isLASConvertForAjiko = value; }
        }

        /// <summary>
        /// 座標原点地理座標X,Y,標高値
        /// </summary>
        private float[] lasOriginCoordinate = new float[3];

        /// <summary>
        /// The backing array has length 3 and is zero-filled until assigned; the setter accepts an
        /// array of any length.
        /// </summary>
        public float[] LasOriginCoordinate
        {
            get { return lasOriginCoordinate; }
            set { lasOriginCoordinate = value; }
        }
        
        /// <summary>
        /// Starts at -360.0 rather than 0.0, unlike MapAngle; no code in this class reads either
        /// value.
        /// </summary>
        private double mapNorthUpAngle = -360.0;

        public double MapNorthUpAngle
        {
            get { return mapNorthUpAngle; }
            set { mapNorthUpAngle = value; }
        }

        private bool isMapNorthUp = false;

        public bool IsMapNorthUp
        {
            get { return isMapNorthUp; }
            set { isMapNorthUp = value; }
        }

        private bool enableBaseElevationLevel = false;
        public bool EnableBaseElevationLevel
        {
            get { return enableBaseElevationLevel; }
            set { enableBaseElevationLevel = value; }
        }

        /// <summary>
        /// Stored independently of EnableBaseElevationLevel; this class keeps both without acting
        /// on them.
        /// </summary>
        private float baseElevationLevel = 0;
        public float BaseElevationLevel
        {
            get { return baseElevationLevel; }
            set { baseElevationLevel = value; }
        }


        private bool enableScapPosExtValue = false;

        public bool EnableScapPosExtValue
        {
            get { return enableScapPosExtValue; }
            set { enableScapPosExtValue = value; }
        }

        /// <summary>
        /// 削除されていない選択中の流木数を得る
        /// </summary>
        /// <param name="isValidJyushu"></param>
        /// <returns></returns>
        public int GetSelectedRyubokuCount(bool isValidJyushu = false)
        {
            // An item counts only when IsSelected is true, IsDeleted and IsFilter are false, and
            // StatusId is RYUBOKU_STATUS_NORMAL or RYUBOKU_STATUS_BYOCHUGAI. With isValidJyushu
            // true, items whose JyushuId is 0 or negative are also skipped: for three items that
            // pass the other checks with JyushuId 5, 0 and -1, the default call returns 3 and the
            // call with true returns 1.
            int result = 0;
            foreach (var item in this.RyubokuList)
            {
                if (item.IsSelected() && !item.IsDeleted() && !item.IsFilter())
                {
                    if (isValidJyushu && item.JyushuId <= 0)
                    {
                        continue;
                    }
                    // Any other StatusId is excluded even when the item is selected, not deleted
                    // and not filtered.
                    if (item.StatusId == Ryuboku.RYUBOKU_STATUS_NORMAL || item.StatusId == Ryuboku.RYUBOKU_STATUS_BYOCHUGAI)
                    {
                        result++;
                    }
                }
            }
            return result;
        }

        /// <summary>
		/// 削除済み流木数を得る
		/// </summary>
		/// <returns></returns>
		public int GetDeletedRyubokuCount()
		{
			// Counts every item whose IsDeleted is true, whatever its selection, filter or status;
			// together with GetRyubokuCountExceptDeleted it splits RyubokuList, so the two results
			// add up to GetRyubokuCount.
			int result = 0;
			foreach (var item in this.RyubokuList)
			{
				if (item.IsDeleted())
				{
					result++;
				}
			}
			return result;
		}

		/// <summary>
		/// すべての流木数を得る
		/// </summary>
		/// <returns></returns>
		public int GetRyubokuCount()
		{
			// Counts every entry, deleted and filtered ones included, since it only reads the
			// list's Count.
			return RyubokuList.Count;
		}
		/// <summary>
		/// 削除済みを含まないすべての流木数を得る
		/// </summary>
		/// <returns></returns>
		public int GetRyubokuCountExceptDeleted()
		{
			int result = 0;
			// A null list gives 0 instead of an exception.
			if (RyubokuList == null)
			{
				return result;
			}
            // Where is lazy, so Any and Count each enumerate the list and call IsDeleted again;
            // when no item is undeleted, result keeps its initial 0.
            var w = RyubokuList.Where(x => !x.IsDeleted());
            if (w.Any())
            {
                result = w.Count();
            }
            return result;
		}

		/// <summary>
		/// 流木の胸高直径の最小値と最大値を得る
		/// </summary>
		/// <param name="chokeiMin"></param>
		/// <param name="chokeiMax"></param>
		/// <param name="isKatuyaku"></param>
		public void GetChokeiMinMax(out float chokeiMin, out float chokeiMax, bool isKatuyaku)
		{
			// Starts from the opposite extremes so the first undeleted item sets both outputs. If
			// every item is deleted or the list is empty, the outputs stay at float.MaxValue and
			// float.MinValue, so chokeiMin exceeds chokeiMax and callers must check for that.
			// Example: undeleted values 12.5 and 30 plus a deleted 50 give 12.5 and 30.
			chokeiMin = float.MaxValue;
			chokeiMax = float.MinValue;
			foreach (var item in this.RyubokuList)
			{
				if (!item.IsDeleted())
				{
					// isKatuyaku picks GetKatuyakuChokei with the type held in UseKatuyakuType,
					// otherwise GetFloorChokei; the same branch applies to every item, so both
					// outputs come from the same kind of value.
					if (isKatuyaku)
					{
						// 活材
                        chokeiMin = Math.Min(item.GetKatuyakuChokei((Ryuboku.KatuyakuType)this.UseKatuyakuType), chokeiMin);
						chokeiMax = Math.Max(item.GetKatuyakuChokei((Ryuboku.KatuyakuType)this.UseKatuyakuType), chokeiMax);
					}
					else
					{
						// 樹幹
						chokeiMin = Math.Min(item.GetFloorChokei(), chokeiMin);
						chokeiMax = Math.Max(item.GetFloorChokei(), chokeiMax);
					}
				}
			}
		}

		/// <summary>
		/// 流木の樹高の最小値と最大値を得る
		/// </summary>
		/// <param name="jyukoMin"></param>
		/// <param name="jyukoMax"></param>
		public void GetJyukoMinMax(out float jyukoMin, out float jyukoMax)
		{
			// Same scan as GetChokeiMinMax but using GetFloorJyuko with no Katuyaku choice; with
			// no undeleted item the outputs stay at float.MaxValue and float.MinValue.
			jyukoMin = float.MaxValue;
			jyukoMax = float.MinValue;
            foreach (var item in this.RyubokuList)
            {
                if (!item.IsDeleted())
                {
                    jyukoMin = Math.Min(item.GetFloorJyuko(), jyukoMin);
                    jyukoMax = Math.Max(item.GetFloorJyuko(), jyukoMax);
                }
            }
		}
    }
}
