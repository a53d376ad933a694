/*
 * Computes a Yadaka value in centimetres from a YadakaCalcRange by fitting the parabola y =
 * ParamA·x² to two heights and measuring how far the curve bulges from the chord between them.
 * Heights arrive in metres and are converted to millimetres, then shifted by DBHHeightOffset and
 * reduced by ParamH0, so both of those parameters are in millimetres.
 */
using System;
using System.Xml.Serialization;

namespace OWLBasicClass
{
    ///<summary>
    ///床上測定子における複曲線近似法による矢高値に使用するパラメータを扱うクラス
    ///</summary>		
    [Serializable]
    public class YadakaCalcKinjiKyokusen
    {
        private static readonly double M_TO_MM = 1000.0;
        private static readonly double MM_TO_CM = 0.1;

        /// <summary>
        ///二次曲線の相似係数
        /// </summary>
        private double paramA;

        /// <summary>
        ///床上測定器の高さ
        /// </summary>
        private double paramH0;

        /// <summary>	
        /// 胸高位置の高さ
        /// </summary>	
        private double dbhHeightOffset;

        public double ParamA
        {
            get { return paramA; }
            set { paramA = value; }
        }

        public double ParamH0
        {
            get { return paramH0; }
            set { paramH0 = value; }
        }

        public double DBHHeightOffset
        {
            get { return dbhHeightOffset; }
            set { dbhHeightOffset = value; }
        }

        public YadakaCalcKinjiKyokusen()
        {

        }

        ///<summary>
        ///床上測定子による矢高値を求める。
        ///</summary>
        ///<param name="yadakaCalcRange">矢高値算出範囲</param>
        ///<returns>矢高値[cm]</returns>	
        public double GetYadaka(YadakaCalcRange yadakaCalcRange)
        {
            var paramA = this.ParamA;
            var paramH0 = this.ParamH0;

            double result = 0;
            if (yadakaCalcRange == null)
            {
                return result;
            }
            // A zero or negative ParamA returns 0 before any division by 2·ParamA.
            if (paramA <= 0.0)
            {
                return result;
            }
            // 単位変換（メートル→ミリ）
            double paramY1 = yadakaCalcRange.HighestHeight * M_TO_MM;
            double paramY2 = yadakaCalcRange.LowestHeight * M_TO_MM;

            paramY1 += this.DBHHeightOffset;
            paramY2 += this.DBHHeightOffset;

            paramY1 -= paramH0;
            paramY2 -= paramH0;

            // An adjusted upper height under 1000 mm, that is 1 m, also returns 0.
            if (paramY1 < M_TO_MM)
            {
                return 0;
            }

            //計算値y2=ax^2
            var calcParamY12 = paramA * paramY1 * paramY1;
            double calcParamY22;
            // A lower height at or below zero uses curve value 0, so the chord starts at (paramY2,
            // 0).
            if (paramY2 <= 0.0)
            {
                calcParamY22 = 0.0;
            }
            else
            {
                calcParamY22 = paramA * paramY2 * paramY2;
            }


            //傾きiを求める。i=ΔY/ΔX
            double paramI = (calcParamY12 - calcParamY22) / (paramY1 - paramY2);
            //θo-Y切片を求める。θo=y2-iY
            double paramThetaZero = calcParamY22 - paramI * paramY2;

            //接線の傾きがiとなる点のxを求める。ｘ＝i/2a
            double paramCenterAxisX = paramI / (2.0 * paramA);

            //点と直線の距離を求める
            result = Math.Abs(paramI * paramCenterAxisX - paramA * paramCenterAxisX * paramCenterAxisX + paramThetaZero) / Math.Sqrt(paramI * paramI + 1.0);

            // 矢高[mm]
            result *= MM_TO_CM;//[cm]

            // The chord slope i, its intercept and the point x = i/(2a), where the tangent is
            // parallel to the chord, give a distance of a(Y1−Y2)²/4 divided by √(i²+1) when Y2 >
            // 0. Example: a = 0.00001, heights 5 m and 2 m, zero offsets: Y1 = 5000, Y2 = 2000, i
            // = 0.07, distance ≈ 22.44 mm, returned as about 2.24 cm. Equal heights make the slope
            // 0/0 and the result NaN.
            return result;
        }
    }
}
