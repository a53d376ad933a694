/*
 * Fits a Naslund height curve to measured tree data and then predicts tree height from
 * breast-height diameter. CreateNaslundJyukoKyokusen is the only way to build an instance: it
 * stores the breast height, copies the species names, and runs DecideKyokusen. That path turns the
 * curve into a straight line and passes running sums to MatrixTransforms.FitLeastSquaresLine,
 * which yields CurveA and CurveB. GetJyuko evaluates the curve only once IsDecided is true.
 * NormalizeNames rewrites the copied names through NameNormalizer, and ContainsName matches them
 * exactly, so calling NormalizeNames first changes which keys match.
 */
using System;
using System.Collections.Generic;
using Utilities;

namespace OWLHeight
{
    /// <summary>
    /// 樹高曲線クラス
    /// </summary>
    public class JyukoKyokusen
    {
        #region メンバ
        /// <summary>
        /// 直径の換算係数
        /// </summary>
        private const float ChokeiScale = 0.01f;

        /// <summary>
        /// 胸高
        /// </summary>
        private float kyoukoHeight;

        /// <summary>
        /// 樹種名リスト
        /// </summary>
        public List<string> JyushuNameList { get; set; }

        /// <summary>
        /// 曲線式が確定しているか
        /// </summary>
        public bool IsDecided { get; private set; }

        /// <summary>
        /// 樹高曲線式タイプ
        /// </summary>
        public eJyukoKyokusenType JyukoKyokusenType { get; private set; }

        /// <summary>
        /// ナスランド式
        /// </summary>
        public float CurveA { get; private set; }

        /// <summary>
        /// ナスランド式
        /// </summary>
        public float CurveB { get; private set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Private so that instances come only from the factory, which sets the breast height and
        /// curve type before fitting.
        /// </summary>
        private JyukoKyokusen()
        {
            this.IsDecided = false;
        }
        #endregion

        #region 関数
        /// <summary>
        /// Builds the curve and fits it at once; the instance is returned even when fitting fails,
        /// with IsDecided false.
        /// </summary>
        public static JyukoKyokusen CreateNaslundJyukoKyokusen(JissokuData jissokuData, float kyouko)
        {
            JyukoKyokusen instance = new JyukoKyokusen()
            {
                kyoukoHeight = kyouko,
                JyukoKyokusenType = eJyukoKyokusenType.Naslund
            };
            // IsDecided can only be set here, so an instance's fitted state never changes after
            // creation.
            instance.IsDecided = instance.DecideKyokusen(jissokuData);
            return instance;
        }

        /// <summary>
        /// 実測データに基づいて、未知の係数を決める。
        /// </summary>
        /// <param name="jissokuData">実測データ</param>
        /// <returns></returns>
        private bool DecideKyokusen(JissokuData jissokuData)
        {
            // With no data the name list stays null, which makes NormalizeNames do nothing and
            // ContainsName return false.
            if (jissokuData == null)
            {
                return false;
            }

            List<JissokuDataItem> dataList = jissokuData.ItemList;
            if (dataList == null)
            {
                return false;
            }

            // Copies the names into a new list so that NormalizeNames rewrites this list and not
            // the caller's.
            this.JyushuNameList = new List<string>();
            foreach (string jyushu in jissokuData.JyushuNameList)
            {
                this.JyushuNameList.Add(jyushu);
            }

            bool isDecided = false;

            // Only Naslund is handled; any other type value would leave the result false.
            switch (this.JyukoKyokusenType)
            {
                case eJyukoKyokusenType.Naslund:
                    isDecided = this.DecideNaslundKyokusen(dataList);
                    break;
            }

            return isDecided;
        }

        /// <summary>
        /// 引数Kyoukochokeiに基づいて樹高を求める。
        /// </summary>
        /// <param name="KyoukoChokei">胸高直径</param>
        /// <returns>樹高</returns>
        public float GetJyuko(float KyoukoChokei)
        {
            // An unfitted curve gives a height of 0 rather than a value from zero coefficients.
            if (!this.IsDecided)
            {
                return 0;
            }

            float ans = 0;
            switch (this.JyukoKyokusenType)
            {
                case eJyukoKyokusenType.Naslund:
                    ans = this.Naslund(KyoukoChokei);
                    break;
            }

            return ans;
        }

        private float Naslund(float KyoukoChokei)
        {
            float a = this.CurveA;
            float b = this.CurveB;
            float kyouko = this.kyoukoHeight;

            // Diameters are scaled by 0.01 exactly as in fitting, so CurveA and CurveB apply to
            // the scaled value.
            float x = KyoukoChokei * ChokeiScale;
            // Example: breast height 1.2, diameter 20 gives x 0.2; with a 0.1 and b 0.3, t is 0.2
            // / 0.16 = 1.25.
            float t = x / (a + b * x);
            // Continuing the example, height is 1.2 + 1.5625 = 2.7625.
            float jyuko = kyouko + t * t;
            return jyuko;
        }

        private bool DecideNaslundKyokusen(List<JissokuDataItem> dataList)
        {
            // Running sums for the normal equations of the line y = a + b·x fitted over the usable
            // points.
            float sumX = 0.0f;
            float sumXX = 0;
            float sumXY = 0f;
            float sumY = 0f;
            int count = 0;
            foreach (var item in dataList)
            {
                var kyoukoChokei = item.KyoukoChokei * ChokeiScale;
                var jyuko = item.Jyuko;
                var kyouko = this.kyoukoHeight;
                // Skips points with no diameter, no height, or height at or below breast height,
                // since the square root and the division next need height minus breast height to
                // be positive.
                if (kyoukoChokei <= 0.0 || jyuko <= 0.0 || jyuko <= kyouko)
                {
                    continue;
                }

                var jyukoT = jyuko - kyouko;
                var jyukoSqrt = (float)Math.Sqrt(jyukoT);
                // Rearranging h = kyouko + (x / (a + b·x))² gives x / √(h − kyouko) = a + b·x, so
                // this y is linear in x; for the example point, √1.5625 = 1.25 and y = 0.2 / 1.25
                // = 0.16 = 0.1 + 0.3·0.2.
                var y = kyoukoChokei / jyukoSqrt;
                sumX += kyoukoChokei;
                sumXX += kyoukoChokei * kyoukoChokei;
                sumXY += kyoukoChokei * y;
                sumY += y;
                count++;
            }

            // Fewer than two usable points, or all of them at nearly the same diameter, make the
            // fit fail.
            var isDecided = MatrixTransforms.FitLeastSquaresLine(sumX, sumXX, sumXY, sumY, count, out var slope, out var intercept);
            // The coefficients are written even on failure, when the fit returns them as 0;
            // IsDecided stays false then, so GetJyuko does not use them.
            this.CurveA = intercept;
            this.CurveB = slope;
            return isDecided;
        }

        /// <summary>
        /// 樹種名を正規化する。
        /// </summary>
        internal void NormalizeNames()
        {
            if (this.JyushuNameList == null)
            {
                return;
            }

            // Overwrites each entry in place with its canonical form; names no group matches stay
            // as they are.
            int loopCount = this.JyushuNameList.Count;
            for (int i = 0; i < loopCount; i++)
            {
                string name = this.JyushuNameList[i];
                this.JyushuNameList[i] = NameNormalizer.NormalizeName(name);
            }
        }

        internal bool ContainsName(string kyokusenKeyName)
        {
            if (this.JyushuNameList == null)
            {
                return false;
            }

            // IndexOf uses string equality, so only an exact, case-sensitive match counts.
            var index = this.JyushuNameList.IndexOf(kyokusenKeyName);
            var result = index >= 0;
            return result;
        }

        public enum eJyukoKyokusenType
        {
            Naslund = 0
        }
        #endregion
    }
}
