/*
 * Holds one tree's survey record (positions, Chokei and heights, volume, biomass, CO2,
 * volume-table indices, remarks) as plain get/set properties with no cross-checks between them.
 * StatusFlag is a bit set of Flag values: the Is* predicates each test one bit, and SetStatusFlag
 * turns a bit on or off. StatusId is a separate code read by IsNormal, IsKoson and IsByochugai.
 * The GetFloor* methods truncate a value toward zero at a per-quantity digit count through the
 * decimal Floor overload, and their String twins format the result with the same count.
 * GetKatuyakuChokei passes the truncated Chokei to CalcKatuyakuChokei, which picks an integer
 * class by KatuyakuType.
 */
using System;
using System.Xml.Serialization;

namespace OWLBasicClass
{
    /// <summary>立木</summary>
    [Serializable]
    public class Ryuboku
    {
        /// <summary>立木ID</summary>
        private int ryubokuId = 0;
        /// <summary>X座標</summary>
        private float posX = 0;
        /// <summary>Y座標</summary>
        private float posY = 0;
        /// <summary>移動先X座標</summary>
        private float movingPosX = 0;
        /// <summary>移動先Y座標</summary>
        private float movingPosY = 0;
        /// <summary>経度(可変の緯度・経度)</summary>
        private double lon;
        /// <summary>緯度(可変の緯度・経度)</summary>
        private double lat;
        /// <summary>X座標(可変の緯度・経度)</summary>
        private double mx;
        /// <summary>Y座標(可変の緯度・経度)</summary>
        private double my;
        /// <summary>立木筋1平均</summary>
        private float chokei = 0;
        /// <summary>樹高</summary>
        private float jyuko = 0;
        /// <summary>枝下高</summary>
        private float edashitako = 0;
        /// <summary>梢頭部の高さ</summary>
        private float yadaka = 0;
        /// <summary>梢頭部の計算範囲</summary>
        private YadakaCalcRange yadakaCalcRange;
        /// <summary>立木高以上の最も近い漸近曲線値</summary>
        private YadakaCalcKinjiKyokusen yadakaCalcKinjiKyokusen;
        /// <summary>梢頭部の高さ 計算で使用する値の変更状態</summary>
        private bool isModifiedYadakaCalcValue;
        /// <summary>地盤高</summary>
        private float groundZ = 0;
        /// <summary>樹種ID</summary>
        private int jyushuId = 0;
        /// <summary>立木情報ステータスID</summary>
        private int statusId = 0;
        /// <summary>材積</summary>
        private float zaiseki = 0;
        /// <summary>活立木材積</summary>
        private float katuyakuZaiseki = 0;
        /// <summary>立木状態フラグ(択一:0/選択中:1/切捨て:2/範囲内判定外:3)</summary>
        private uint statusFlag = 0;
        /// <summary>実測略筋1平均</summary>
        private float measuredChokei = 0;
        /// <summary>標準地立木番号(Jirins形式)</summary>
        private int yachoRyubokuNo = -1;
        /// <summary>下層木筋1段</summary>
        private float rinjyakuCho = 0;
        /// <summary>下層木筋2段</summary>
        private float rinjyakuTan = 0;
        /// <summary>立木備考</summary>
        private string comment = string.Empty;
        /// <summary>バイオマス量</summary>
        private float biomass = 0;
        /// <summary>活立木バイオマス量</summary>
        private float katuyakuBiomass = 0;
        /// <summary>マーク点数</summary>
        private int markCount = 0;
        /// <summary>立木データを伐採木として取り込むか</summary>
        private bool convertRyubokuToKui = false;
        /// <summary>アンケート調査の樹冠巾</summary>
        private float measuredJyuko = 0;
        /// <summary>樹冠幅の補正値</summary>
        private float hoseiJyuko = 0;
        /// <summary>実測計測値を使用するか</summary>
        private bool enableJisokuValue = false;
        /// <summary>樹形比 H/D</summary>
        private double shapeRatio = 0;
        /// <summary>活立木樹形比 H/D</summary>
        private double katuyakuShapeRatio = 0;
        /// <summary>海面高度（m）</summary>
        private double seaLevel = 0;
        /// <summary>CO2固定量 [t-CO2]</summary>
        private double co2 = 0;
        /// <summary>活立木CO2固定量 [t-CO2]</summary>
        private double katuyakuCo2 = 0;

        /// <summary>材積表 齢級インデックス</summary>
        private int hsSeihiIndex = 0;
        /// <summary>材積表 地位級インデックス</summary>
        private int hsTaiyoIndex = 0;
        /// <summary>材積表 樹種インデックス</summary>
        private int hsJyushIndex = 0;
        /// <summary>材積表 部分材種インデックス</summary>
        private int hsZaishIndex = 0;
        /// <summary>材積表 品質インデックス</summary>
        private int hsHinshituIndex = 0;
        /// <summary>材積表 单木材積拡張値</summary>
        private bool hsUseExpansion = false;
        /// <summary>材積表 单木材積</summary>
        private double hsTanZaiseki = 0;

        /// <summary>
        /// Backing value for LasSigma. It starts at 0 and is only stored and returned; none of the
        /// truncation or flag logic below reads it.
        /// </summary>
        private double lasSigma = 0;

        // 小数桁数        
        /// <summary>立木筋1 端数処理を行う小数桁数</summary>
        private int chokeiDigit = 1;
        /// <summary>立木筋2 端数処理を行う小数桁数</summary>
        private int jyukoDigit = 1;
        /// <summary>枝下高 端数処理を行う小数桁数</summary>
        private int edashitakoDigit = 1;
        /// <summary>梢頭部の高さ 端数処理を行う小数桁数</summary>
        private int yadakaDigit = 1;
        /// <summary>材積 端数処理を行う小数桁数</summary>
        private int zaisekiDigit = 4;
        /// <summary>バイオマス表示 小数桁数</summary>
        private int biomassDigit = 2;
        /// <summary>CO2固定量表示 小数桁数</summary>
        private int co2Digit = 2;
        /// <summary>未記入項目 端数処理を行う小数桁数</summary>
        private int mikisyuDigit = 1;

        /// <summary>LandXML形式の樹種</summary>
        private string jyushuName = string.Empty;

        #region プロパティ宣言               

        /// <summary>
        /// Digit count shared by GetFloorChokei, GetFloorMeasuredChokei, GetFloorRinjyakuCho and
        /// GetFloorRinjyakuTan and their string forms. It is get-only, so within this class it
        /// stays at its initial 1.
        /// </summary>
        public int ChokeiDigit
        {
            get { return this.chokeiDigit; }
        }

        /// <summary>
        /// Digit count for Jyuko, MeasuredJyuko and HoseiJyuko truncation and formatting. It is
        /// get-only and stays 1 within this class.
        /// </summary>
        public int JyukoDigit
        {
            get { return this.jyukoDigit; }
        }

        /// <summary>
        /// Digit count used only by the Edashitako floor getters. It is get-only and stays 1.
        /// </summary>
        public int EdashitakoDigit
        {
            get { return this.edashitakoDigit; }
        }

        /// <summary>
        /// Digit count used only by the Yadaka floor getters. It is get-only and stays 1.
        /// </summary>
        public int YadakaDigit
        {
            get { return this.yadakaDigit; }
        }

        /// <summary>
        /// Digit count for both Zaiseki and KatuyakuZaiseki, fixed at 4. For example, 0.12345
        /// becomes 0.1234 and is formatted as "0.1234".
        /// </summary>
        public int ZaisekiDigit
        {
            get { return this.zaisekiDigit; }
        }

        /// <summary>バイオマス表示 小数桁数</summary>
        public int BiomassDigit
        {
            // Unlike the get-only digit counts above, this one can be changed from outside. The
            // change affects both GetFloorBiomass and GetFloorKatuyakuBiomass, and their strings,
            // on the next call.
            get { return this.biomassDigit; }
            // Takes effect immediately. Truncation and the "F" format both read this field at call
            // time, so the value and its text always use the same digit count.
            set { this.biomassDigit = value; }
        }

        /// <summary>CO2固定量表示 小数桁数</summary>
        public int Co2Digit
        {
            // Settable, like BiomassDigit. It governs truncation and formatting of both Co2 and
            // KatuyakuCo2.
            get { return this.co2Digit; }
            // Applies to the next GetFloorCO2 or GetFloorKatuyakuCO2 call. No range check is made
            // here.
            set { this.co2Digit = value; }            
        }

        /// <summary>
        /// Get-only and stays at its initial 1 within this class.
        /// </summary>
        public int MikisyuDigit
        {
            get { return this.mikisyuDigit; }
        }

        /// <summary>立木ID</summary>
        public int RyubokuId
        {
            get { return this.ryubokuId; }
            set { this.ryubokuId = value; }
        }

        /// <summary>LandXML形式の樹種</summary>
        public string JyushuName
        {
            // Starts as an empty string. The setter stores any value, including null, with none of
            // the length cap that Comment applies.
            get { return this.jyushuName; }
            set { this.jyushuName = value; }
        }

        /// <summary>X座標</summary>
        public float PosX
        {
            // A float position, kept apart from the double Lon/Lat/Mx/My values. Nothing here
            // converts between them.
            get { return this.posX; }
            set { this.posX = value; }
        }

        /// <summary>Y座標</summary>
        public float PosY
        {
            get { return this.posY; }
            set { this.posY = value; }
        }

        /// <summary>移動先X座標</summary>
        public float MovingPosX
        {
            // Stored independently of PosX. Nothing in this class copies one into the other or
            // ties it to the MOVING flag.
            get { return this.movingPosX; }
            set { this.movingPosX = value; }
        }

        /// <summary>移動先Y座標</summary>
        public float MovingPosY
        {
            get { return this.movingPosY; }
            set { this.movingPosY = value; }
        }

        /// <summary>経度(可変の緯度・経度)</summary>
        public double Lon
        {
            // Plain double, 0 until set. No range is enforced on it or on Lat.
            get { return this.lon; }
            set { this.lon = value; }
        }

        /// <summary>緯度(可変の緯度・経度)</summary>
        public double Lat
        {
            get { return this.lat; }
            set { this.lat = value; }
        }

        /// <summary>X座標(可変の緯度・経度)</summary>
        public double Mx
        {
            // Stored as given. Nothing here derives it from, or checks it against, Lon/Lat.
            get { return this.mx; }
            set { this.mx = value; }
        }

        /// <summary>Y座標(可変の緯度・経度)</summary>
        public double My
        {
            get { return this.my; }
            set { this.my = value; }
        }

        /// <summary>立木筋1平均</summary>
        public float Chokei
        {
            // Raw value behind GetFloorChokei and, through that, GetKatuyakuChokei. Setting it
            // changes both on their next call.
            get { return this.chokei; }
            set { this.chokei = value; }
        }

        /// <summary>樹高</summary>
        public float Jyuko
        {
            // Raw value truncated by GetFloorJyuko at JyukoDigit places.
            get { return this.jyuko; }
            set { this.jyuko = value; }
        }

        /// <summary>枝下高</summary>
        public float Edashitako
        {
            get { return this.edashitako; }
            set { this.edashitako = value; }
        }

        /// <summary>梢頭部の高さ</summary>
        public float Yadaka
        {
            // Raw value truncated by GetFloorYadaka at YadakaDigit places.
            get { return this.yadaka; }
            set { this.yadaka = value; }
        }

        public YadakaCalcRange YadakaCalcRange
        {
            // The YadakaCalcRange class has no initializer here, so this is null until assigned.
            // The getter returns the same instance, so changes a caller makes show up on this
            // tree. YadakaCalcRange.Clone gives an independent copy.
            get { return this.yadakaCalcRange; }
            set { this.yadakaCalcRange = value; }
        }

        public YadakaCalcKinjiKyokusen YadakaCalcKinjiKyokusen
        {
            get { return this.yadakaCalcKinjiKyokusen; }
            set { this.yadakaCalcKinjiKyokusen = value; }
        }

        public bool IsModifiedYadakaCalcValue
        {
            // Plain flag, false by default. No method in this class sets or reads it.
            get { return this.isModifiedYadakaCalcValue; }
            set { this.isModifiedYadakaCalcValue = value; }
        }

        /// <summary>地盤高</summary>
        public float GroundZ
        {
            // Stored as given. No relation to SeaLevel is enforced.
            get { return this.groundZ; }
            set { this.groundZ = value; }
        }

        /// <summary>樹種ID</summary>
        public int JyushuId
        {
            // Kept separately from JyushuName and HsJyushIndex. Nothing here keeps the three in
            // step.
            get { return this.jyushuId; }
            set { this.jyushuId = value; }
        }

        /// <summary>立木情報ステータスID</summary>
        public int StatusId
        {
            // Compared against RYUBOKU_STATUS_* by IsNormal, IsKoson and IsByochugai. The default
            // 0 counts as normal, and any other value such as 3 makes all three return false.
            get { return this.statusId; }
            set { this.statusId = value; }
        }

        /// <summary>材積</summary>
        public float Zaiseki
        {
            // Raw value for GetFloorZaiseki. It is a float, separate from the double HsTanZaiseki.
            get { return this.zaiseki; }
            set { this.zaiseki = value; }
        }

        /// <summary>活立木材積</summary>
        public float KatuyakuZaiseki
        {
            get { return this.katuyakuZaiseki; }
            set { this.katuyakuZaiseki = value; }
        }

        /// <summary>立木状態フラグ(択一:0/選択中:1/切捨て:2/範囲内判定外:3)</summary>
        public uint StatusFlag
        {
            // The getter returns the whole bit set, so several Flag bits can be on at once. The
            // predicates below test single bits against it, so assigning a value here replaces
            // every bit at once, unlike SetStatusFlag.
            get { return this.statusFlag; }
            set { this.statusFlag = value; }
        }

        /// <summary>実測略筋1平均</summary>
        public float MeasuredChokei
        {
            // Truncated with ChokeiDigit, not a digit count of its own.
            get { return this.measuredChokei; }
            set { this.measuredChokei = value; }
        }

        /// <summary>標準地立木番号(Jirins形式)</summary>
        public int YachoRyubokuNo
        {
            // Starts at -1 rather than 0.
            get { return this.yachoRyubokuNo; }
            set { this.yachoRyubokuNo = value; }
        }

        /// <summary>下層木筋1段</summary>
        public float RinjyakuCho
        {
            // Truncated with ChokeiDigit, the same count as Chokei.
            get { return this.rinjyakuCho; }
            set { this.rinjyakuCho = value; }
        }

        /// <summary>下層木筋2段</summary>
        public float RinjyakuTan
        {
            get { return this.rinjyakuTan; }
            set { this.rinjyakuTan = value; }
        }

        /// <summary>立木備考</summary>
        public static int RYUBOKU_COMMENT_MAX = 64;

        /// <summary>
        /// The setter stores the value and then keeps only its first RYUBOKU_COMMENT_MAX
        /// characters, so a 70-character text is cut to 64. Null is stored as is, because of the
        /// null check.
        /// </summary>
        public string Comment
        {
            get { return this.comment; }
            set {
                this.comment = value;
                // The limit is read when the text is set. Changing the static RYUBOKU_COMMENT_MAX
                // later does not shorten comments already stored.
                if(this.comment != null && this.comment.Length > Ryuboku.RYUBOKU_COMMENT_MAX)
                {
                    this.comment = this.comment.Substring(0, Ryuboku.RYUBOKU_COMMENT_MAX);
                }
            }
        }

        /// <summary>バイオマス重量</summary>
        public float Biomass
        {
            // Raw value for GetFloorBiomass, truncated at BiomassDigit (2 by default).
            get { return this.biomass; }
            set { this.biomass = value; }
        }

        /// <summary>活立木バイオマス重量</summary>
        public float KatuyakuBiomass
        {
            get { return this.katuyakuBiomass; }
            set { this.katuyakuBiomass = value; }
        }

        /// <summary>マーク点数</summary>
        public int MarkCount
        {
            // Plain counter, 0 by default. Nothing here bounds it.
            get { return this.markCount; }
            set { this.markCount = value; }
        }

        /// <summary>立木データを伐採木として取り込むか</summary>
        public bool ConvertRyubokuToKui
        {
            // Plain flag, false by default. Nothing in this class acts on it.
            get { return this.convertRyubokuToKui; }
            set { this.convertRyubokuToKui = value; }
        }

        /// <summary>アンケート調査の樹冠巾</summary>
        public float MeasuredJyuko
        {
            // Truncated with JyukoDigit, the same count as Jyuko.
            get { return this.measuredJyuko; }
            set { this.measuredJyuko = value; }
        }

        /// <summary>樹冠幅の補正値</summary>
        public float HoseiJyuko
        {
            get { return this.hoseiJyuko; }
            set { this.hoseiJyuko = value; }
        }

        /// <summary>実測計測値を使用するか</summary>
        public bool EnableJisokuValue
        {
            // Only a stored flag. None of the getters here switch between measured and other
            // values based on it.
            get { return this.enableJisokuValue; }
            set { this.enableJisokuValue = value; }
        }

        /// <summary>樹形比 H/D</summary>
        public double ShapeRatio
        {
            // Formatted by GetFloorShapeRatioString with Math.Floor to a whole number, not through
            // the digit-based Floor helper.
            get { return this.shapeRatio; }
            set { this.shapeRatio = value; }
        }

        /// <summary>活立木樹形比 H/D</summary>
        public double KatuyakuShapeRatio
        {
            get { return this.katuyakuShapeRatio; }
            set { this.katuyakuShapeRatio = value; }
        }

        /// <summary>海面高度（m）</summary>
        public double SeaLevel
        {
            // Plain double, 0 by default. No relation to GroundZ is enforced.
            get { return this.seaLevel; }
            set { this.seaLevel = value; }
        }

        /// <summary>CO2固定量 [t-CO2]</summary>
        public double Co2
        {
            // Double, converted to decimal for truncation by GetFloorCO2.
            get { return this.co2; }
            set { this.co2 = value; }
        }

        /// <summary>活立木CO2固定量 [t-CO2]</summary>
        public double KatuyakuCo2
        {
            get { return this.katuyakuCo2; }
            set { this.katuyakuCo2 = value; }
        }

        /// <summary>材積表 齢級インデックス</summary>
        public int HsSeihiIndex
        {
            // The Hs* index values are stored as given. Nothing here checks them against any table
            // size or against each other.
            get { return this.hsSeihiIndex; }
            set { this.hsSeihiIndex = value; }            
        }

        /// <summary>材積表 地位級インデックス</summary>
        public int HsTaiyoIndex
        {
            get { return this.hsTaiyoIndex; }
            set { this.hsTaiyoIndex = value; }
        }

        /// <summary>材積表 樹種インデックス</summary>
        public int HsJyushIndex
        {
            get { return this.hsJyushIndex; }
            set { this.hsJyushIndex = value; }
        }

        /// <summary>材積表 部分材種インデックス</summary>
        public int HsZaishIndex
        {
            get { return this.hsZaishIndex; }
            set { this.hsZaishIndex = value; }
        }

        /// <summary>材積表 品質インデックス</summary>
        public int HsHinshituIndex
        {
            get { return this.hsHinshituIndex; }
            set { this.hsHinshituIndex = value; }
        }

        /// <summary>材積表 单木材積拡張値</summary>
        public bool HsUseExpansion
        {
            get { return this.hsUseExpansion; }
            set { this.hsUseExpansion = value; }
        }

        /// <summary>材積表 单木材積</summary>
        public double HsTanZaiseki
        {
            // Double, stored separately from the float Zaiseki. Nothing here copies one into the
            // other.
            get { return this.hsTanZaiseki; }
            set { this.hsTanZaiseki = value; }
        }

        /// <summary>
        /// Plain double exposing lasSigma, 0 by default.
        /// </summary>
        public double LasSigma
        {
            get { return this.lasSigma; }
            set { this.lasSigma = value; }
        }

        /// <summary>
        /// Its backing field is declared right after this property and starts at -1, unlike the
        /// other numeric fields that start at 0.
        /// </summary>
        public int LasDstLv
        {
            get { return this.lasDstLv; }
            set { this.lasDstLv = value; }
        }
        private int lasDstLv = -1;
        #endregion

        #region 定数

        /// <summary>立木情報ステータスID:通常</summary>
        public static readonly int RYUBOKU_STATUS_NORMAL = 0;
        /// <summary>立木情報ステータスID:枯損木</summary>
        public static readonly int RYUBOKU_STATUS_KOSON = 1;
        /// <summary>立木情報ステータスID:被害木</summary>
        public static readonly int RYUBOKU_STATUS_BYOCHUGAI = 2;
        /// <summary>立木状態フラグ</summary>
        public enum Flag
        {
            /// <summary>択一</summary>
            CLEAR = 0,
            /// <summary>ハイライト表示</summary>
            HILIGHT = 1,
            /// <summary>選択(黃色)</summary>
            SELECTED = 2,
            /// <summary>幹抜(紺)</summary>
            KANBATU = 4,
            /// <summary>選択中</summary>
            SELECTING = 8,
            /// <summary>削除</summary>
            DELETE = 16,
            /// <summary>保留(オレンジ)</summary>
            PENDING = 32,
            /// <summary>境界木</summary>
            KYOKAI = 64,
            /// <summary>DBH範囲（種類）による絞込み</summary>
            FILTER_DBH = 128,
            /// <summary>樹高範囲による絞込み</summary>
            FILTER_HEIGHT = 256,
            /// <summary>梢着高範囲による絞り込み</summary>
            FILTER_YADAKA = 512,
            /// <summary>移動中</summary>
            MOVING = 1024,
            /// <summary>確定(白)</summary>
            CONFIRMED = 2048,
            /// <summary>反射板状態</summary>
            REFLECTOR = 4096,
            /// <summary>追加</summary>
            ADDED = 8192,
            /// <summary>リボン(立木)</summary>
            RIBBON = 16384,
            /// <summary>被圧木(シショウボク)</summary>
            SHISHO = 32768,
            /// <summary>除草区域適用木</summary>
            JOSO = 65536,
            /// <summary>下刈区域適用木</summary>
            KASO = 131072,
            /// <summary>遮光率計算 灘木</summary>
            HIATU = 262144,

        };


        /// <summary>
        /// 伐採木計上方法の種類
        /// </summary>
        public enum KatuyakuType
        {
            /// <summary>
            /// 四捨五入
            /// </summary>
            Katuyaku = 0,

            /// <summary>
            /// 切捨て
            /// </summary>
            KatuyakuKirisute = 1,

            /// <summary>
            /// 切捨て（14cm以下のみ）
            /// </summary>
            KatuyakuKirisute14 = 2
        };
        #endregion

        #region コンストラクタ

        /// <summary>コンストラクタ</summary>
        public Ryuboku()
        {
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="posX">X座標</param>
        /// <param name="posY">Y座標</param>
        /// <param name="chokei">立木筋1平均</param>
        public Ryuboku(float posX, float posY, float chokei)
        {
            // Sets only position and Chokei. Every other field keeps its declared default, such as
            // YachoRyubokuNo -1 and the digit counts.
            this.posX = posX;
            this.posY = posY;
            this.chokei = chokei;
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="posX">X座標</param>
        /// <param name="posY">Y座標</param>
        /// <param name="chokei">立木筋1平均</param>
        /// <param name="jyuko">樹高</param>
        public Ryuboku(float posX, float posY, float chokei, float jyuko)
            : this(posX, posY, chokei)
        {
            // Runs after the chained three-value constructor, so position and Chokei are already
            // set when Jyuko is stored.
            this.jyuko = jyuko;
        }
        #endregion

        #region 状態フラグ

        /// <summary>選択状態か</summary>
        /// <returns>状態判定</returns>
        public bool IsSelected()
        {
            // 2進数
            // 0000 0010 で判定
            return (0 != (this.statusFlag & (uint)Ryuboku.Flag.SELECTED) ? true : false);
        }

        /// <summary>仮選択中か</summary>
        /// <returns>状態判定</returns>
        public bool IsSelecting()
        {
            // 2進数
            // 0000 1000 で判定
            return (0 != (this.statusFlag & (uint)Ryuboku.Flag.SELECTING) ? true : false);
        }

        /// <summary>幹抜か</summary>
        /// <returns>状態判定</returns>
        public bool IsKanbatu()
        {
            // 2進数
            // 0000 0100 で判定
            return (0 != (this.statusFlag & (uint)Ryuboku.Flag.KANBATU) ? true : false);
        }

        /// <summary>ハイライト状態か</summary>
        /// <returns>状態判定</returns>
        public bool IsHIlight()
        {
            // 2進数
            // 0000 0001 で判定
            return (0 != (this.statusFlag & (uint)Ryuboku.Flag.HILIGHT) ? true : false);
        }

        /// <summary>削除対象か</summary>
        /// <returns>状態判定</returns>
        public bool IsDeleted()
        {
            // 2進数
            // 0001 0000 で判定
            return (0 != (this.statusFlag & (uint)Ryuboku.Flag.DELETE) ? true : false);
        }

        /// <summary>保留状態か</summary>
        /// <returns>状態判定</returns>
        public bool IsPending()
        {
            // 2進数
            // 0010 0000 で判定
            return (0 != (this.statusFlag & (uint)Ryuboku.Flag.PENDING) ? true : false);
        }

        /// <summary>境界木か</summary>
        /// <returns>状態判定</returns>
        public bool IsKyokai()
        {
            // 2進数
            // 0100 0000 で判定
            return (0 != (this.statusFlag & (uint)Ryuboku.Flag.KYOKAI) ? true : false);
        }

        /// <summary>立木抽出フィルタによる抽出対象か（種類）</summary>
        /// <value>状態判定</value>
        public bool IsFilterDBH()
        {
            // 2進数
            // 1000 0000 で判定
            return (0 != (this.statusFlag & (uint)Ryuboku.Flag.FILTER_DBH) ? true : false);
        }

        /// <summary>立木抽出フィルタによる抽出対象か（樹高）</summary>
        /// <value>状態判定</value>
        public bool IsFilterHeight()
        {
            // 2進数
            // 0000 0001 0000 0000 で判定
            return (0 != (this.statusFlag & (uint)Ryuboku.Flag.FILTER_HEIGHT) ? true : false);
        }

        /// <summary>立木抽出フィルタによる抽出対象か（梢頭部高）</summary>
        /// <value>状態判定</value>
        public bool IsFilterYadaka()
        {
            // 2進数
            // 0000 0010 0000 0000 で判定
            return (0 != (this.statusFlag & (uint)Ryuboku.Flag.FILTER_YADAKA) ? true : false);
        }

        /// <summary>立木抽出フィルタによる抽出対象か</summary>
        /// <value>状態判定</value>
        public bool IsFilter()
        {
            // 2進数
            // 0000 0011 1000 0000 で判定
            return (this.IsFilterDBH() || this.IsFilterHeight() || this.IsFilterYadaka());
        }

        /// <summary>反射板立木モードで計測する立木か</summary>
        /// <value>状態判定</value>
        public bool IsReflector()
        {
            // 2進数
            // 0001 0000 0000 0000 で判定
            return (0 != (this.statusFlag & (uint)Ryuboku.Flag.REFLECTOR) ? true : false);
        }

        /// <summary>追加立木か</summary>
        /// <value>状態判定</value>
        public bool IsAdded()
        {
            // 2進数
            // 0010 0000 0000 0000 で判定
            return (0 != (this.statusFlag & (uint)Ryuboku.Flag.ADDED) ? true : false);
        }

        /// <summary>
        /// True while the MOVING bit (1024) is set, whatever other bits are on.
        /// </summary>
        public bool IsMoving()
        {
            // 2進数
            // 0000 0100 0000 0000 で判定
            return (0 != (this.statusFlag & (uint)Ryuboku.Flag.MOVING) ? true : false);
        }

        /// <summary>
        /// Tests the CONFIRMED bit (2048).
        /// </summary>
        public bool IsConfirmed()
        {
            // 2進数
            // 0000 1000 0000 0000 で判定
            return (0 != (this.statusFlag & (uint)Ryuboku.Flag.CONFIRMED) ? true : false);
        }

        /// <summary>
        /// Tests the RIBBON bit (16384).
        /// </summary>
        public bool IsRibbon()
        {
            // 2進数
            // 0100 0000 0000 0000 で判定
            return (0 != (this.statusFlag & (uint)Ryuboku.Flag.RIBBON) ? true : false);
        }

        /// <summary>
        /// Tests the HIATU bit (262144), the highest bit defined in Flag.
        /// </summary>
        public bool IsHiatu()
        {
            // 2進数
            // 0100 0000 0000 0000 0000 で判定
            return (0 != (this.statusFlag & (uint)Ryuboku.Flag.HIATU) ? true : false);            
        }

        /// <summary>
        /// Tests the JOSO bit (65536).
        /// </summary>
        public bool IsJoso()
        {
            // 2進数
            // 0001 0000 0000 0000 0000 で判定
            return (0 != (this.statusFlag & (uint)Ryuboku.Flag.JOSO) ? true : false);
        }

        /// <summary>
        /// Tests the KASO bit (131072), independent of JOSO.
        /// </summary>
        public bool IsKaso()
        {
            // 2進数
            // 0010 0000 0000 0000 0000 で判定
            return (0 != (this.statusFlag & (uint)Ryuboku.Flag.KASO) ? true : false);
        }


        /// <summary>STATUS_FLAGの指定したタイプのフラグを設定</summary>
        /// <param name="flagType">対象タイプ</param>
        /// <param name="isState">設定する状態</param>
        public void SetStatusFlag(Ryuboku.Flag flagType, bool isState)
        {
            // OR sets the given bits and AND with their complement clears them, leaving all other
            // bits alone. With statusFlag 10 (SELECTED|SELECTING), clearing SELECTED gives 10 & ~2
            // = 8. CLEAR is 0, so passing it changes nothing in either branch. A combined value
            // such as SELECTED|PENDING sets or clears both bits.
            if(isState == true)
            {
                // 対象のフラグを立てる
                this.statusFlag |= (uint)flagType;
            }
            else
            {
                // 対象のフラグを反転させて、AND演算する事で、対象フラグを下ろす
                this.statusFlag &= ~(uint)flagType;
            }
        }

        /// <summary>立木情報ステータス == 通常か</summary>
        /// <returns>判定結果</returns>
        public bool IsNormal()
        {
            // Reads through the StatusId property, so it sees the same value callers set there.
            return (RYUBOKU_STATUS_NORMAL == this.StatusId);
        }

        /// <summary>立木情報ステータス == 枯損木か</summary>
        /// <returns>判定結果</returns>
        public bool IsKoson()
        {
            // True only for StatusId 1.
            return (RYUBOKU_STATUS_KOSON == this.StatusId);
        }

        /// <summary>立木情報ステータス == 被害木か</summary>
        /// <returns>判定結果</returns>
        public bool IsByochugai()
        {
            // True only for StatusId 2.
            return (RYUBOKU_STATUS_BYOCHUGAI == this.StatusId);
        }
        #endregion

        #region 被圧木(シショウボク)

        /// <summary>被圧木(シショウボク)か</summary>
        public bool IsShishoboku()
        {
            // 2進数
            // 1000 0000 0000 0000 で判定
            return !(0u == (this.statusFlag & (uint)Ryuboku.Flag.SHISHO));
        }

        #endregion

        #region 端数処理関連

        #region 立木筋1ポイント
        /// <summary>立木筋1平均 by 床</summary>
        public float GetFloorChokei()
        {
            // The decimal overload truncates toward zero. Chokei 23.67 with ChokeiDigit 1: 236.7
            // is cut to 236, giving 23.6.
            return Floor((decimal)this.chokei, this.chokeiDigit);
        }
        /// <summary>立木筋1平均 by 床</summary>
        public string GetFloorChokeiString()
        {
            // Formats the already-truncated value with "F" plus the same digit count, e.g. "F1",
            // so 23.6 prints as 23.6 in the current culture's decimal separator.
            return GetFloorChokei().ToString(("F" + this.chokeiDigit));
        }
        #endregion

        #region 立木筋2ポイント by 床
        /// <summary>樹高</summary>
        public float GetFloorJyuko()
        {
            // Jyuko 18.95 at JyukoDigit 1 becomes 18.9.
            return Floor((decimal)this.jyuko, this.jyukoDigit);
        }

        /// <summary>樹高</summary>
        public string GetFloorJyukoString()
        {
            return GetFloorJyuko().ToString(("F" + this.jyukoDigit));
        }
        #endregion

        #region 枝下高ポイント by 床
        /// <summary>枝下高</summary>
        public float GetFloorEdashitako()
        {
            // Truncates Edashitako at EdashitakoDigit places, the same way as GetFloorChokei.
            return Floor((decimal)this.edashitako, this.edashitakoDigit);
        }

        /// <summary>枝下高</summary>
        public string GetFloorEdashitakoString()
        {
            return GetFloorEdashitako().ToString(("F" + this.edashitakoDigit));
        }
        #endregion

        #region 実測略筋1平均 by 床
        /// <summary>実測略筋1平均</summary>
        public float GetFloorMeasuredChokei()
        {
            // Uses ChokeiDigit, so measured and stored Chokei values are cut to the same
            // precision.
            return Floor((decimal)this.measuredChokei, this.chokeiDigit);
        }
        /// <summary>実測略筋1平均</summary>
        public string GetFloorMeasuredChokeiString()
        {
            return GetFloorMeasuredChokei().ToString(("F" + this.chokeiDigit));
        }
        #endregion

        #region 下層木筋1段
        public float GetFloorRinjyakuCho()
        {
            // Truncates at ChokeiDigit places, like Chokei.
            return Floor((decimal)this.rinjyakuCho, this.chokeiDigit);
        }

        /// <summary>下層木筋1段</summary>
        public string GetFloorRinjyakuChoString()
        {
            return GetFloorRinjyakuCho().ToString(("F" + this.chokeiDigit));
        }
        #endregion

        #region 下層木筋2段
        public float GetFloorRinjyakuTan()
        {
            // Truncates at ChokeiDigit places, like RinjyakuCho.
            return Floor((decimal)this.rinjyakuTan, this.chokeiDigit);
        }

        public string GetFloorRinjyakuTanString()
        {
            return GetFloorRinjyakuTan().ToString(("F" + this.chokeiDigit));
        }
        #endregion

        /// <summary>材積 by 床関数(to double)</summary>
        public float GetFloorZaiseki()
        {
            // Converted to decimal first. A scaled value beyond int range throws
            // OverflowException, which at ZaisekiDigit 4 means a volume above about 214748.
            return Floor((decimal)this.zaiseki, this.zaisekiDigit);
        }
        /// <summary>材積 by 床関数(to string)</summary>
        public string GetFloorZaisekiString()
        {
            // Prints with four decimals by default, so 0.12345 becomes "0.1234".
            return GetFloorZaiseki().ToString(("F" + this.zaisekiDigit));
        }

        public float GetFloorKatuyakuZaiseki()
        {
            // Same truncation as GetFloorZaiseki, applied to KatuyakuZaiseki.
            return Floor((decimal)this.katuyakuZaiseki, this.zaisekiDigit);
        }

        public string GetFloorKatuyakuZaisekiString()
        {
            return GetFloorKatuyakuZaiseki().ToString(("F" + this.zaisekiDigit));
        }

        public float GetFloorYadaka()
        {
            // Truncates Yadaka at YadakaDigit places.
            return Floor((decimal)this.yadaka, this.yadakaDigit);
        }

        public string GetFloorYadakaString()
        {
            return GetFloorYadaka().ToString(("F" + this.yadakaDigit));
        }

        /// <summary>伐採筋1平均</summary>
        public int GetKatuyakuChokei(KatuyakuType katuyakuType)
        {
            // Truncates first, so Chokei 23.96 becomes 23.9 before classing.
            float floorChokei = this.GetFloorChokei();
            return CalcKatuyakuChokei(floorChokei, katuyakuType);
        }
        /// <summary>伐採筋1平均</summary>
        public string GetKatuyakuChokeiString(KatuyakuType katuyakuType)
        {
            // Prints the integer class with no decimal places.
            return (this.GetKatuyakuChokei(katuyakuType).ToString());
        }

        /// <summary>
        /// 伐採筋1平均
        /// </summary>
        /// <param name="chokei">立木筋1</param>
        /// <param name="katuyakuType">伐採モード</param>
        /// <returns></returns>
        public static int CalcKatuyakuChokei(float chokei, KatuyakuType katuyakuType)
        {
            // Any KatuyakuType value outside the three handled cases falls through and returns 0.
            int rtn = 0;
            if (katuyakuType == KatuyakuType.Katuyaku)
            {
                // Drops the fraction, then adds the remainder mod 2, so odd values move up to the
                // next even number: 23.4 gives 24, and 22.9 gives 22.
                rtn = (int)chokei + ((int)chokei % 2);
            }
            else if (katuyakuType == KatuyakuType.KatuyakuKirisute)
            {
                // Odd values move down to the even number below: 23.4 gives 22, and 22.9 gives 22.
                rtn = (int)chokei - ((int)chokei % 2);
            }
            else if (katuyakuType == KatuyakuType.KatuyakuKirisute14)
            {
                // Compares the float before truncation. Values up to 14 keep their integer part,
                // odd or even, so 13.5 gives 13, while 14.9 goes to the else branch.
                if (chokei <= 14)
                {
                    rtn = (int)chokei;
                }
                else
                {
                    // Above 14, odd values move down to even: 15.3 gives 14.
                    rtn = (int)chokei - ((int)chokei % 2);
                }
            }
            return rtn;
        }

        public float GetFloorBiomass()
        {
            // Truncates Biomass at the settable BiomassDigit, 2 by default, so 1.239 becomes 1.23.
            return Floor((decimal)this.biomass, this.biomassDigit);
        }

        public string GetFloorBiomassString()
        {
            return GetFloorBiomass().ToString(("F" + this.biomassDigit));
        }

        public float GetFloorKatuyakuBiomass()
        {
            // Same as GetFloorBiomass, applied to KatuyakuBiomass.
            return Floor((decimal)this.katuyakuBiomass, this.biomassDigit);
        }

        public string GetFloorKatuyakuBiomassString()
        {
            return GetFloorKatuyakuBiomass().ToString(("F" + this.biomassDigit));
        }

        /// <summary>アンケート調査の樹冠巾 by 床</summary>
        public float GetFloorMeasuredJyuko()
        {
            // Uses JyukoDigit, not a digit count of its own.
            return Floor((decimal)this.measuredJyuko, this.jyukoDigit);
        }

        /// <summary>アンケート調査の樹冠巾 by 床</summary>
        public string GetFloorMeasuredJyukoString()
        {
            return GetFloorMeasuredJyuko().ToString(("F" + this.jyukoDigit));
        }

        /// <summary>樹冠幅の補正値 by 床</summary>
        public float GetFloorHoseiJyuko()
        {
            // Uses JyukoDigit, like MeasuredJyuko.
            return Floor((decimal)this.hoseiJyuko, this.jyukoDigit);
        }

        /// <summary>樹冠幅の補正値 by 床</summary>
        public string GetFloorHoseiJyukoString()
        {
            return GetFloorHoseiJyuko().ToString(("F" + this.jyukoDigit));
        }

        /// <summary>樹形比 H/D</summary>
        public string GetFloorShapeRatioString()
        {
            // Math.Floor rounds down toward negative infinity, unlike the Floor helper that
            // truncates toward zero. So 85.9 prints "85" and -0.5 prints "-1".
            return System.Math.Floor(this.ShapeRatio).ToString("F0");
        }

        /// <summary>活立木樹形比 H/D</summary>
        public string GetFloorKatuyakuShapeRatioString()
        {
            // Same whole-number floor as GetFloorShapeRatioString, applied to KatuyakuShapeRatio.
            return System.Math.Floor(this.KatuyakuShapeRatio).ToString("F0");
        }

        public float GetFloorCO2()
        {
            // Co2 is a double. Its decimal conversion keeps at most 15 significant digits and
            // throws OverflowException for NaN, infinity or out-of-range values.
            return Floor((decimal)this.co2, this.co2Digit);
        }

        public string GetFloorCO2String()
        {
            return GetFloorCO2().ToString(("F" + this.co2Digit));
        }

        public float GetFloorKatuyakuCO2()
        {
            // Truncates KatuyakuCo2 at Co2Digit places, like GetFloorCO2.
            return Floor((decimal)this.katuyakuCo2, this.co2Digit);
        }

        public string GetFloorKatuyakuCO2String()
        {
            return GetFloorKatuyakuCO2().ToString(("F" + this.co2Digit));
        }

        /// <summary>床関数</summary>
        public static float Floor(float value, int digit)
        {
            // Scales by 10 to the power digit in float precision. The int cast then drops the
            // fraction toward zero: 1.99 at digit 1 gives 19.9, then 19, then 1.9, and -2.57 gives
            // -2.5.
            float digit_n = (float)System.Math.Pow(10, digit);
            // The int cast truncates toward zero rather than rounding, which is what makes this a
            // floor only for non-negative values.
            int value_n = (int)(value * digit_n);
            return (value_n / digit_n);
        }

        public static float Floor(decimal value, int digit)
        {
            // The float argument was converted to decimal with at most 7 significant digits, so
            // 23.67f scales exactly to 236.7 before truncation to 236. A result outside int range
            // throws OverflowException.
            int value_n = (int)(value * (decimal)System.Math.Pow(10, digit));
            // int divided by double gives a double, here 236 / 10.0 = 23.6, which is then narrowed
            // to float.
            return ((float)(value_n / System.Math.Pow(10, digit)));
        }
        #endregion
    }
}
