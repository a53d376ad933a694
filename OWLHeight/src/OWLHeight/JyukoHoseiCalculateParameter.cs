namespace OWLHeight
{
    /// <summary>
    /// 樹梢補正の計算パラメータ
    /// </summary>
    public class JyukoHoseiCalculateParameter
    {
        /// <summary>
        /// 奥入り代を求めるためのパラメータ
        /// </summary>
        public ParameterClass_DecideJyukanSiki_BelowEdashita DecideJyukanSiki_BelowEdashita = new ParameterClass_DecideJyukanSiki_BelowEdashita();

        /// <summary>
        /// 高さ直径データを補正するためのパラメータ
        /// </summary>
        public ParameterClass_CalculateHoseiTakasaChokeis CalculateHoseiTakasaChokeis = new ParameterClass_CalculateHoseiTakasaChokeis();

        /// <summary>
        /// 下枝高より下の幹の直径の減り方から奥入り代を求めるためのパラメータ集
        /// </summary>
        public class ParameterClass_DecideJyukanSiki_BelowEdashita
        {
            /// <summary>
            /// 奥入り代を求める際、ここで設定された高さ(m)までのデータを取扱う。
            /// </summary>
            public float UseHeightMax = 7.0f;
            /// <summary>
            /// 直径差(cm)がこの値より小さいデータは使わない。
            /// </summary>
            public float SmallDiameterDifference = 0.4f;
            /// <summary>
            /// 基準点から使うデータまでの高さの差の最大値(m)。
            /// </summary>
            public float DHeightMax = 3.0f;
            /// <summary>
            /// 基準点から使うデータまでの高さの差の最少値(m)。
            /// </summary>
            public float DHeightMin = 1.0f;
            /// <summary>
            /// 奥入り代の最大値。
            /// </summary>
            public float AMax = 90.0f;
            /// <summary>
            /// 奥入り代の最少値。
            /// </summary>
            public float AMin = 10.0f;
        }

        /// <summary>
        /// 高さ直径曲線(ほそり線)について、樹梢推定曲線を考慮に入れた補正をするためのパラメータ
        /// </summary>
        public class ParameterClass_CalculateHoseiTakasaChokeis
        {
            /// <summary>
            /// true のとき、樹芯位置の計算に枝下高以上のデータを使わない。
            /// </summary>
            public bool NotUseAboveEdashita_ForCalculateTreeCenter = false;
            /// <summary>
            /// 元データより上側で、上端2点の勾配を使うかどうか。
            /// </summary>
            public bool UseTop2PointsSlope_ForSlopeAboveOriginalData = false;

            /// <summary>
            /// 樹梢補正の式の d0
            /// </summary>
            public float D0 = 1f;

            /// <summary>
            /// 樹梢補正の式の α
            /// </summary>
            public float Alpha = 1.2f;

            /// <summary>
            /// 元データより下側の樹芯位置を求めるとき、元データ最下部からこの値(m)の範囲のデータで勾配を求める。
            /// </summary>
            public float DHeightMax_ForSlopeBelowOriginalData = 0.7f;

            /// <summary>
            /// 元データより上側の樹芯位置を求めるとき、元データ最上部からこの値(m)の範囲のデータを使う。
            /// </summary>
            public float DHeightOfTopRegion_ForSlopeAboveOriginalData = 1.0f;
        }
    }
}
