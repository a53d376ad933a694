/*
 * Rebuilds each tree's height–diameter samples in a Hosori using an exponential stem taper and an
 * estimated tree top. ApplyJyukoHosei copies the input, optionally fits one JyukoKyokusen per
 * JissokuData, and then processes each qualifying HosoriItem in a fixed order. For each item it
 * sorts the samples by Takasa and derives okuiriDai from samples between kyouko and UseHeightMax.
 * CalculateJyuko then sets Jyuko, Edashitako and EdashitakoChokei on the tree info, and
 * CalculateHoseiTakasaChokeis replaces the samples with new ones every 0.1 m up to Jyuko. The new
 * samples' X and Y are interpolated or extrapolated from the original ones. Every helper reads its
 * tuning values from the shared static CalculateParameter.
 */
using OpenTK;
using Utilities;
using OWLHeight.HosoriData;
using OWLBasicClass;
using System;
using System.Linq;
using System.Collections.Generic;


namespace OWLHeight
{
    //*************************************************************************
    //
    //                          樹梢補正クラス
    //
    //*************************************************************************
    /// <summary>
    /// 樹梢補正を行うクラス
    /// </summary>
    public partial class JyukoHosei
    {
        //---------------------------------------------------------------------
        // 主要変数
        //---------------------------------------------------------------------
        /// <summary>
        /// パラメータ
        /// </summary>
        public static JyukoHoseiCalculateParameter CalculateParameter = new JyukoHoseiCalculateParameter();

        //---------------------------------------------------------------------
        // 以下、樹梢補正定数
        //---------------------------------------------------------------------
        //
        //  1. 単位変換用
        //
        /// <summary>
        /// mmからmへの変換用
        /// </summary>
        private const float c_MilliMeterToMeter = 0.001f;
        /// <summary>
        /// mからmmへの変換用
        /// </summary>
        private const float c_MeterToMilliMeter = 1000f;
        /// <summary>
        /// mmからcmへの変換用
        /// </summary>
        private const float c_MilliMeterToCentiMeter = 0.1f;
        /// <summary>
        /// cmからmmへの変換用
        /// </summary>
        private const float c_CentiMeterToMilliMeter = 10f;
        /// <summary>
        /// cmからmへの変換用
        /// </summary>
        private const float c_CentiMeterToMeter = 0.01f;

        //---------------------------------------------------------------------
        // パブリックメソッド
        //---------------------------------------------------------------------
        #region パブリックメソッド

        /// <summary>
        /// 樹梢補正して、樹梢補正後のHosoriを返す。
        /// </summary>
        /// <param name="originalHosori">元のHosori</param>
        /// <param name="rinbunMitsudo">林分密度</param>
        /// <param name="kyouko">胸高</param>
        /// <param name="jissokuDataList">実測データリスト</param>
        /// <param name="onlyInChosachi">
        /// trueのとき、調査地内の木だけを補正する。falseですべてを補正する。
        /// </param>
        /// <param name="jyukoKyokusenList">樹梢推定曲線リストが返ってくる</param>
        /// <returns>樹梢補正後のHosori</returns>
        public static Hosori Run(Hosori originalHosori, float rinbunMitsudo, float kyouko,
            List<JissokuData> jissokuDataList, bool onlyInChosachi,
            out List<JyukoKyokusen> jyukoKyokusenList)
        {
            // Fits curves from jissokuDataList. A curve that could not be decided is still
            // returned in jyukoKyokusenList, so the caller sees one entry per JissokuData.
            return ApplyJyukoHosei(originalHosori, rinbunMitsudo, kyouko, jissokuDataList, onlyInChosachi, true, out jyukoKyokusenList);
        }

        /// <summary>
        /// 樹梢推定曲線を作らずに樹梢補正して、樹梢補正後のHosoriを返す。
        /// 樹高は各木に設定済みの値を使う。
        /// </summary>
        /// <param name="originalHosori">元のHosori</param>
        /// <param name="rinbunMitsudo">林分密度</param>
        /// <param name="kyouko">胸高</param>
        /// <param name="onlyInChosachi">trueのとき、調査地内の木だけを補正する。</param>
        /// <returns>樹梢補正後のHosori</returns>
        public static Hosori RunNoChangeJyuko(Hosori originalHosori, float rinbunMitsudo, float kyouko, bool onlyInChosachi)
        {
            // Passes no curve list, so CalculateJyuko keeps each tree's existing Jyuko; the out
            // list is discarded.
            return ApplyJyukoHosei(originalHosori, rinbunMitsudo, kyouko, null, onlyInChosachi, false, out _);
        }

        #endregion

        //---------------------------------------------------------------------
        // 樹梢推定曲線によって高さ直径曲線を修正して、
        // 修正後のHosoriを返す。
        // 途中で求めた奥入り代、樹高、枝下高を設定する。
        //---------------------------------------------------------------------
        private static Hosori ApplyJyukoHosei(Hosori originalHosori, float rinbunMitsudo, float kyouko, List<JissokuData> jissokuDataList, bool onlyInChosachi, bool useJyukoKyokusen, out List<JyukoKyokusen> jyukoKyokusenList)
        {
            // Set before any early return so Run's caller gets an empty list rather than an
            // unassigned one when input is null or invalid.
            jyukoKyokusenList = new List<JyukoKyokusen>();
            // A null input yields null. Non-positive rinbunMitsudo or kyouko yields the unmodified
            // clone, because Math.Pow(rinbunMitsudo, -0.5) in CalcHeightVsDiameter needs a
            // positive density.
            if (originalHosori == null) { return null; }
            Hosori hosori = originalHosori.Clone();
            bool isInvalid = false;
            isInvalid |= (rinbunMitsudo <= 0f);
            isInvalid |= (kyouko <= 0f);
            if (isInvalid) { return hosori; }

            // 決定できた樹梢推定曲線が一つもなければ実行しない。
            if (useJyukoKyokusen)
            {
                bool isDecided = false;
                // jissokuDataList must not be null on this path; foreach over a null list throws.
                foreach (var jissokuData in jissokuDataList)
                {
                    var jyukoKyokusen = JyukoKyokusen.CreateNaslundJyukoKyokusen(jissokuData, kyouko);
                    jyukoKyokusen.NormalizeNames();
                    jyukoKyokusenList.Add(jyukoKyokusen);
                    // At least one decided curve is required, because CalculateJyuko falls back to
                    // First(IsDecided), which throws when none exists.
                    if (jyukoKyokusen.IsDecided) { isDecided = true; }
                }
                if (!isDecided) { return hosori; }
            }
            else
            {
                // A null list is the signal for CalculateJyuko to use the stored Jyuko instead of
                // a curve.
                jyukoKyokusenList = null;
            }

            // Items are replaced in place in the clone's list, and the list is assigned back at
            // the end.
            var hosoriItems = hosori.HosoriItems;
            {
                int hosoriItemCount = hosoriItems.Count;

                for (int idx = 0; idx < hosoriItemCount; ++idx)
                {
                    // Null entries are left in place untouched.
                    if (hosoriItems[idx] == null) { continue; }

                    // Works on a clone that is written back only after all steps succeed. Skipped
                    // items stay as they were in the copied Hosori.
                    var hosoriItem = hosoriItems[idx].Clone();

                    var treeAdditionalInfo = hosoriItem.TreeAdditionalInfo;

                    // 樹種名称が空欄の時は、樹梢補正できない。
                    if (treeAdditionalInfo == null) { continue; }
                    var jyushuName = treeAdditionalInfo.JyushuName;
                    if (jyushuName == String.Empty) { continue; }

                    // 調査地外の木は、調査地内だけを補正するときは何もしない。
                    uint statusFlag = treeAdditionalInfo.StatusFlag;
                    // Trees outside the survey area are skipped only when onlyInChosachi is true.
                    // Trees flagged as outer, and Kessonbu status ids, are always skipped.
                    bool isInChosachi = DeleteFlag.IsInChosachi(statusFlag);
                    if (onlyInChosachi && !isInChosachi) { continue; }

                    bool isOuter = DeleteFlag.IsOuter(statusFlag);
                    if (isOuter) { continue; }

                    // 欠損部のものも何もしない。
                    int statusId = treeAdditionalInfo.StatusId;
                    bool isKessonbu = StatusId.IsKessonbu(statusId);
                    if (isKessonbu) { continue; }

                    // 以下に樹梢補正アルゴリズムを記述する

                    SortTakasaChokeis(ref hosoriItem.TakasaChokeis);
                    float okuiriDai;
                    // The boolean result is ignored; okuiriDai is always assigned, falling back to
                    // AMin when there are too few points.
                    CalculateOkuiriDai(hosoriItem, kyouko, out okuiriDai);

                    // Must run before CalculateHoseiTakasaChokeis, which reads the Jyuko,
                    // Edashitako and EdashitakoChokei stored here.
                    CalculateJyuko(kyouko, okuiriDai,
                        jyukoKyokusenList, rinbunMitsudo, ref hosoriItem);  // 樹高、枝下高の計算

                    CalculateHoseiTakasaChokeis(okuiriDai, ref hosoriItem);

                    hosoriItems[idx] = hosoriItem;
                } // end of for idx

                hosori.HosoriItems = hosoriItems;
                return hosori;
            }
        }

        //---------------------------------------------------------------------
        // 奥入り代を計算します。
        //---------------------------------------------------------------------
        // 下枝高より下にある幹の部分の直径の減り方から奥入り代を計算する。
        private static bool CalculateOkuiriDai(HosoriItem hosoriItem, float kyouko, out float okuiriDai)
        {
            var takasaChokeis = hosoriItem.TakasaChokeis;
            float kyoukoChokei = hosoriItem.TreeAdditionalInfo.KyoukoChokei;
            float kyoukoChokeiMilli = kyoukoChokei * c_CentiMeterToMilliMeter;
            var ds = JyukoHosei.CalculateParameter.DecideJyukanSiki_BelowEdashita;
            float useHeightMax = ds.UseHeightMax;
            float smallDiameterDifference = ds.SmallDiameterDifference;
            float dHeightMax = ds.DHeightMax;
            float dHeightMin = ds.DHeightMin;
            float aMax = ds.AMax;
            float aMin = ds.AMin;

            List<TakasaChokei> targets = new List<TakasaChokei>();
            float kyoukoMilli = kyouko * c_MeterToMilliMeter;
            // Synthetic base point at breast height, built from the tree's KyoukoChokei converted
            // from cm to mm. If that diameter is zero, the pass that uses it as base is skipped at
            // the non-positive-diameter check.
            TakasaChokei tc0 = new TakasaChokei(kyoukoMilli, kyoukoChokeiMilli, 0f, 0f, 0f, 0f);
            targets.Add(tc0);

            bool isZero = false;
            foreach (var item in takasaChokeis)
            {
                float takasaMeter = item.Takasa * c_MilliMeterToMeter;

                // Only samples from kyouko (m) up to UseHeightMax (m) take part in the fit.
                if (takasaMeter > useHeightMax || takasaMeter < kyouko) { continue; }

                TakasaChokei extractedItem = new TakasaChokei(
                item.Takasa, item.Chokei, item.JissokuChokei, item.X, item.Y, item.Z);

                float tempTakasaMeter = takasaMeter - kyouko;
                // A measured sample at breast height takes the tree's KyoukoChokei. The synthetic
                // point is then removed so the base is not duplicated.
                if (Math.Abs(tempTakasaMeter) < 1E-06)
                {
                    isZero = true;
                    extractedItem.Chokei = kyoukoChokeiMilli;
                }

                targets.Add(extractedItem);
            }

            if (isZero)
            {
                targets.RemoveAt(0);
            }

            okuiriDai = 0f;
            bool first = true;
            int overMaxCount = 0;
            int underMinCount = 0;
            // Each pass uses targets[0] as the base. When a pass neither finds a candidate nor
            // breaks out, the base is dropped and the next higher sample becomes the base.
            while (true)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    targets.RemoveAt(0);
                }

                // データが2点未満ならば、奥入り代は最小値のままで終了
                int count = targets.Count;
                // With fewer than two points no ratio can be formed, so okuiriDai becomes AMin and
                // false is returned.
                if (count < 2)
                {
                    okuiriDai = aMin;
                    return false;
                }
                float baseTakasaMeter = targets[0].Takasa * c_MilliMeterToMeter;
                float baseChokeiCentimeter = targets[0].Chokei * c_MilliMeterToCentiMeter;
                // A base with a non-positive diameter cannot form a log ratio; continue drops it
                // on the next pass.
                if (baseChokeiCentimeter <= 0f) continue;

                float okuiriDaiCandidate = 0f;
                bool isFound = false;
                // Counts are reset per base, so the final clamp reflects only the last base tried.
                overMaxCount = 0;
                underMinCount = 0;

                // Scans from the highest sample downward, so the sample farthest from the base
                // within DHeightMax is tried first.
                for (int j = count - 1; j > 0; j--)
                {
                    float takasaMeter = targets[j].Takasa * c_MilliMeterToMeter;
                    float chokeiCentimeter = targets[j].Chokei * c_MilliMeterToCentiMeter;
                    float dHeight = takasaMeter - baseTakasaMeter;
                    if (dHeight > dHeightMax) { continue; }

                    bool isLast = j == (count - 1);
                    // Because the samples are ascending, every lower sample is even closer to the
                    // base, so the scan stops. The topmost sample is still allowed when it is
                    // closer than DHeightMin.
                    if (dHeight < dHeightMin && !isLast) { break; }

                    if (chokeiCentimeter <= 0f) { continue; }
                    // A diameter above the base would give a non-negative log and a non-positive
                    // candidate, so it is skipped.
                    if (chokeiCentimeter > baseChokeiCentimeter) { continue; }
                    float dChokei = chokeiCentimeter - baseChokeiCentimeter;
                    // Near-equal diameters give a log ratio close to zero and an unstable, very
                    // large candidate.
                    if (Math.Abs(dChokei) < smallDiameterDifference) { /*直径差が小さい時は使わない*/continue; }

                    float logChokeiRatio = (float)Math.Log(chokeiCentimeter / baseChokeiCentimeter);
                    // Inverts d = d0·exp(-dh/a). For example, base 30 cm at 1.2 m and 27 cm at 3.2
                    // m give ln(0.9) = -0.1054, so a = 2/0.1054 ≈ 19.0, which lies inside [10, 90]
                    // with the default AMin and AMax.
                    okuiriDaiCandidate = -dHeight / logChokeiRatio;
                    if (okuiriDaiCandidate >= aMin && okuiriDaiCandidate <= aMax)
                    {
                        isFound = true;
                        break;
                    }

                    // Out-of-range candidates are only counted; the scan continues with lower
                    // samples.
                    if (okuiriDaiCandidate > aMax) { overMaxCount++; }
                    if (okuiriDaiCandidate < aMin) { underMinCount++; }
                }

                if (isFound)
                {
                    okuiriDai = okuiriDaiCandidate;
                    return true;
                }

                // Unequal counts end the search with a clamp. Equal counts, including zero usable
                // samples, move on to the next base.
                if (overMaxCount != underMinCount) break;
            }

            // The loop exits by break only with unequal counts, so exactly one of these clamps
            // applies. More too-large candidates give AMax; more too-small candidates give AMin.
            if (overMaxCount > underMinCount)
            {
                okuiriDai = aMax;
            }

            if (overMaxCount < underMinCount)
            {
                okuiriDai = aMin;
            }

            return true;
        }

        //---------------------------------------------------------------------
        // 樹高、枝下高、枝下高直径を求めて設定する。
        //---------------------------------------------------------------------
        private static void CalculateJyuko(float kyouko, float okuiriDai, List<JyukoKyokusen> jyukoKyokusenList, float rinbunMitsudo, ref HosoriItem hosoriItem)
        {
            // Edits a clone of the tree info and assigns it back at the end.
            var treeAdditionalInfo = hosoriItem.TreeAdditionalInfo.Clone();
            var jyushuName = treeAdditionalInfo.JyushuName;

            // The normalized name matches the names that NormalizeNames put on the curves in
            // ApplyJyukoHosei.
            jyushuName = NameNormalizer.NormalizeName(jyushuName);

            // 胸高直径を取ってくる
            float kyoukoChokei = treeAdditionalInfo.KyoukoChokei;
            // A missing or non-positive diameter is estimated from the lowest valid sample using
            // okuiriDai.
            if (kyoukoChokei <= 0f)
            {
                kyoukoChokei = CalculateKyoukoChokei(kyouko, hosoriItem, okuiriDai);
            }

            float jyuko;
            if (jyukoKyokusenList != null)
            {
                // Prefers a decided curve for this species; otherwise it uses the first decided
                // curve in the list.
                var jyukoKyokusen = jyukoKyokusenList.FirstOrDefault(
                    (kyokusen => kyokusen.ContainsName(jyushuName)));
                if (jyukoKyokusen != null && !jyukoKyokusen.IsDecided)
                {
                    jyukoKyokusen = null;
                }

                if (jyukoKyokusen == null)
                {
                    jyukoKyokusen = jyukoKyokusenList.First(kyokusen => kyokusen.IsDecided); // 決定できた曲線は一つ以上ある
                }
                jyuko = jyukoKyokusen.GetJyuko(kyoukoChokei);
            }
            else
            {
                jyuko = treeAdditionalInfo.Jyuko;
            }

            // Crown length from density and breast-height diameter. Subtracting it from jyuko
            // gives edashitako, which is not clamped.
            float jyukanCho = CalcHeightVsDiameter(rinbunMitsudo, kyoukoChokei);
            float edashitako = jyuko - jyukanCho;
            float edashitakoChokei = CalcEdashitakoChokei(okuiriDai, kyouko, kyoukoChokei, edashitako);

            treeAdditionalInfo.KyoukoChokei = kyoukoChokei;
            treeAdditionalInfo.Jyuko = jyuko;
            treeAdditionalInfo.Edashitako = edashitako;
            treeAdditionalInfo.EdashitakoChokei = edashitakoChokei;
            hosoriItem.TreeAdditionalInfo = treeAdditionalInfo;
        }

        //------------------------------------------------------------------
        // 胸高直径を求める。
        //------------------------------------------------------------------
        private static float CalculateKyoukoChokei(float kyouko,
            HosoriItem hosoriItem,
            float okuiriDai)
        {
            // Returns 0 when no sample has both a positive height and a positive diameter.
            var takasaChokeis = hosoriItem.TakasaChokeis;

            float kyoukoChokei = 0f;
            // 有効な最初のデータから胸高の位置の直径を推定する。
            foreach (var takasaChokei in takasaChokeis)
            {
                float takasaMeter = takasaChokei.Takasa * c_MilliMeterToMeter;
                float chokeiCentimeter = takasaChokei.Chokei * c_MilliMeterToCentiMeter;
                if (takasaMeter <= 0f) { continue; }
                if (chokeiCentimeter <= 0) { continue; }

                // Extrapolates down to breast height as d·exp((h − kyouko)/a). For example, 28 cm
                // at 2.2 m with kyouko 1.2 and a 20 gives 28·exp(0.05) ≈ 29.4 cm.
                float tempTakasa = -(kyouko - takasaMeter) / okuiriDai;
                float expTempTakasa = (float)Math.Exp(tempTakasa);
                kyoukoChokei = chokeiCentimeter * expTempTakasa;
                break;
            }

            return kyoukoChokei;
        }

        //------------------------------------------------------------------
        //【 枝下高直径の計算 】
        //------------------------------------------------------------------
        private static float CalcEdashitakoChokei(float okuiriDai, float kyouko, float kyoukoChokei, float edashitako)
        {
            // 奥入り代が0のときは0である。
            if (okuiriDai == 0.0f) { return 0; }

            // Taper from breast height up to edashitako. For example, DBH 30 cm, edashitako 10.2,
            // kyouko 1.2 and a 18 give 30·exp(-0.5) ≈ 18.2 cm.
            float exponent = -(edashitako - kyouko) / okuiriDai;
            float exp = (float)Math.Exp(exponent);
            float edashitakoChokei = kyoukoChokei * exp;
            return edashitakoChokei;
        }

        //------------------------------------------------------------------
        //【 樹冠長の計算 】
        //------------------------------------------------------------------
        private static float CalcHeightVsDiameter(float rinbunMitsudo, float kyoukoChokei)
        {
            float keisuu = 270;
            float reirinbun = -0.5f;
            // Scale C = 1.1·270/√rinbunMitsudo. For example, density 900 gives 270/30 = 9, so C =
            // 9.9.
            float ringakuMitsudo_ = keisuu * (float)Math.Pow(rinbunMitsudo, reirinbun);

            float rinbunMitsudoMax = 1.1f;

            float ringakuMitsudoCalcMax = 40f;

            float ringakuMitsudoCalcMax_ = rinbunMitsudoMax * ringakuMitsudo_;

            float tempValue = -ringakuMitsudoCalcMax * kyoukoChokei / ringakuMitsudoCalcMax_;
            float exp = (float)Math.Exp(tempValue);

            // Rises from 0 at zero diameter toward C. With C = 9.9 and diameter 20, the exponent
            // −40·20/9.9 ≈ −80.8, so the result is about 9.9.
            float ret = ringakuMitsudoCalcMax_ * (1.0f - exp);
            return ret;
        }

        //------------------------------------------------------------------
        // 樹梢補正
        //------------------------------------------------------------------
        private static void CalculateHoseiTakasaChokeis(float okuiriDai, ref HosoriItem hosoriItem)
        {
            var treeAdditionalInfo = hosoriItem.TreeAdditionalInfo;
            var takasaChokeis = hosoriItem.TakasaChokeis;
            float jyuko = treeAdditionalInfo.Jyuko;
            float edashitakoChokei = treeAdditionalInfo.EdashitakoChokei;
            float edashitako = treeAdditionalInfo.Edashitako;
            int takasaChokeisCount = takasaChokeis.Count;
            // With no samples the item keeps its old list, although CalculateJyuko has already
            // updated the tree info.
            if (takasaChokeisCount < 1) { return; }
            var p = CalculateParameter.CalculateHoseiTakasaChokeis;
            float d0 = p.D0;
            float alpha = p.Alpha;
            // Offset between Z and Takasa of the lowest sample, in mm. It is reapplied to every
            // new sample so they keep the same vertical reference.
            float firstZ = takasaChokeis[0].Z;
            float firstTakasa = takasaChokeis[0].Takasa;
            float dDiff = firstZ - firstTakasa;

            List<TakasaChokei> hoseiTakasaChokeis = new List<TakasaChokei>();

            // 樹芯位置の探索を前回の位置から続けるための番号
            int searchStartIndex = -1;

            float takasa = 0f;
            float step = 0.1f;
            // The do-while produces at least one sample at height 0 even when jyuko is not
            // positive, and it includes the height step that first reaches jyuko.
            do
            {
                float jyushoExponent = (jyuko - takasa) / alpha;
                float jyushoExp = (float)Math.Exp(jyushoExponent);
                float jyushoInverse = 1f / (d0 * jyushoExp);
                float edashitaExponent = (edashitako - takasa) / okuiriDai;
                float edashitaExp = (float)Math.Exp(edashitaExponent);
                float edashitaInverse = 1.0f / (edashitakoChokei * edashitaExp);
                // Harmonic combination of a top term d0·exp((jyuko−h)/α) and the taper term. At h
                // = edashitako with crown 9.9 m, α 1.2 and EdashitakoChokei 18.2, it gives
                // 1/(1/3827 + 1/18.2) ≈ 18.1 cm. Near the top it approaches d0.
                float chokei = 1.0f / (jyushoInverse + edashitaInverse);

                // Reads the original sorted samples, which hosoriItem still holds until the list
                // is replaced at the end of this method.
                var treeCenterPos = GetTreeCenterPos(takasa, hosoriItem, ref searchStartIndex, out float jissokuChokei);

                float takasaMilli = takasa * c_MeterToMilliMeter;
                float chokeiMilli = chokei * c_CentiMeterToMilliMeter;

                // GetTreeCenterPos returns metres; X and Y are stored in millimetres like the
                // other fields.
                float xMilli = treeCenterPos.X * c_MeterToMilliMeter;
                float yMilli = treeCenterPos.Y * c_MeterToMilliMeter;

                float z = takasaMilli + dDiff;

                // Only the height is rounded, to whole millimetres; diameter and position keep
                // their fractions.
                int takasaMilliRounded = (int)Math.Round(takasaMilli, MidpointRounding.AwayFromZero);
                TakasaChokei ttc = new TakasaChokei(takasaMilliRounded, chokeiMilli, jissokuChokei, xMilli, yMilli, z);
                hoseiTakasaChokeis.Add(ttc);

                takasa += step;
            } while (!(takasa > jyuko));

            hosoriItem.TakasaChokeis = hoseiTakasaChokeis;
        }

        //------------------------------------------------------------------
        // 樹梢補正で、樹芯位置を求める
        //------------------------------------------------------------------
        private static Vector2 GetTreeCenterPos(float takasa, HosoriItem hosoriItem, ref int searchStartIndex, out float jissokuChokei)
        {
            Vector2 ret;
            ret = Vector2.Zero;
            jissokuChokei = 0;

            var p = CalculateParameter.CalculateHoseiTakasaChokeis;

            bool notUseAbove = p.NotUseAboveEdashita_ForCalculateTreeCenter;
            List<TakasaChokei> newTakasaChokeis = new List<TakasaChokei>();

            // Rebuilt on every call. Samples with both X and Y zero carry no centre position and
            // are dropped; with the flag set, samples at or above Edashitako are dropped too.
            foreach (var takasaChokei in hosoriItem.TakasaChokeis)
            {
                float tempX = takasaChokei.X;
                float tempY = takasaChokei.Y;
                // 一つでも有効な値がのこっているときだけ追加する
                if (tempX == 0f && tempY == 0f) { continue; }

                // 枝下高以上を使わないフラグが真のときだけ
                if (notUseAbove)
                {
                    float edashitako = hosoriItem.TreeAdditionalInfo.Edashitako;
                    float takasaMeter = takasaChokei.Takasa * c_MilliMeterToMeter;
                    if (takasaMeter >= edashitako)
                    {
                        continue;
                    }
                }

                newTakasaChokeis.Add(takasaChokei);
            }

            int count = newTakasaChokeis.Count;
            // With no usable positions the centre is (0,0) and jissokuChokei stays 0.
            if (count == 0)
            {
                return ret;
            }
            if (count == 1)
            {
                ret.X = newTakasaChokeis[0].X * c_MilliMeterToMeter;
                ret.Y = newTakasaChokeis[0].Y * c_MilliMeterToMeter;
                return ret;
            }

            var a = newTakasaChokeis[0];
            var b = newTakasaChokeis[count - 1];
            float aTakasaMeter = a.Takasa * c_MilliMeterToMeter;
            float bTakasaMeter = b.Takasa * c_MilliMeterToMeter;

            // Below the lowest sample the centre is extrapolated, within the range it is
            // interpolated, and above the highest it is extrapolated. Only interpolation can set
            // jissokuChokei.
            if (takasa < aTakasaMeter)
            {
                ret = GetTreeCenterPosBelowOriginalData(takasa, newTakasaChokeis);
                return ret;
            }

            if (takasa >= aTakasaMeter && takasa <= bTakasaMeter)
            {
                ret = GetTreeCenterPosInOriginalData(takasa, newTakasaChokeis, ref searchStartIndex, out jissokuChokei);
                return ret;
            }

            if (takasa > bTakasaMeter)
            {
                ret = GetTreeCenterPosAboveOriginalData(takasa, newTakasaChokeis);
                return ret;
            }

            // Reached only when none of the comparisons hold, such as a NaN height.
            return Vector2.Zero;
        }

        //------------------------------------------------------------------
        // 元データより下側
        //------------------------------------------------------------------
        private static Vector2 GetTreeCenterPosBelowOriginalData(float takasa, List<TakasaChokei> takasaChokeis)
        {
            var p = CalculateParameter.CalculateHoseiTakasaChokeis;

            // 傾きを求めるのに使うデータの高さの範囲
            float DHeightMax_ForSlopeBelowOriginalData = p.DHeightMax_ForSlopeBelowOriginalData;

            Vector2 vec;
            vec = Vector2.Zero;
            var firstTakasaChokei = takasaChokeis[0];
            vec.X = firstTakasaChokei.X * c_MilliMeterToMeter;
            vec.Y = firstTakasaChokei.Y * c_MilliMeterToMeter;

            List<TakasaChokei> resultTakasaChokeis = new List<TakasaChokei>();
            float aTakasaMeter = firstTakasaChokei.Takasa * c_MilliMeterToMeter;
            foreach (var item in takasaChokeis)
            {
                float takasaMeter = item.Takasa * c_MilliMeterToMeter;
                float dTakasa = takasaMeter - aTakasaMeter;
                // Collects the lowest sample and those within the configured height range above
                // it.
                if (dTakasa > DHeightMax_ForSlopeBelowOriginalData)
                {
                    break;
                }

                resultTakasaChokeis.Add(item);
            }

            int count = resultTakasaChokeis.Count;

            if (count < 2)
            {
                // With only one point in range there is no slope, so the lowest position is used
                // for every lower height.
                return vec;
            }

            var lastTakasaChokei = resultTakasaChokeis[count - 1];
            var lastTakasaMeter = lastTakasaChokei.Takasa * c_MilliMeterToMeter;

            float DHeight = aTakasaMeter - lastTakasaMeter;

            Vector2 lastXY = Vector2.Zero;
            lastXY.X = lastTakasaChokei.X * c_MilliMeterToMeter;
            lastXY.Y = lastTakasaChokei.Y * c_MilliMeterToMeter;

            // calc = vec + (vec - lastXY) / DHeight * (takasa - aTakasaMeter);
            Vector2 vec_01 = vec - lastXY;
            Vector2 vec_02 = vec_01 / DHeight;

            float takasa_00 = takasa - aTakasaMeter;
            Vector2 vec_03 = vec_02 * takasa_00;
            // Linear extrapolation from the lowest point along the slope to the highest point in
            // range. For example, x 0.10 at 0.5 m and 0.13 at 1.1 m give a slope of 0.05 per m, so
            // x is 0.075 at height 0.
            Vector2 calc = vec + vec_03;

            return calc;
        }

        //------------------------------------------------------------------
        // 元データの範囲内
        //------------------------------------------------------------------
        private static Vector2 GetTreeCenterPosInOriginalData(
            float takasa, List<TakasaChokei> takasaChokeis,
            ref int startIndex, out float jissokuChokei)
        {
            jissokuChokei = 0f;
            // A negative index means no search has run yet for this tree.
            if (startIndex < 0)
            {
                startIndex = 0;
            }

            int start = startIndex;
            int count = takasaChokeis.Count;
            for (int i = start; i < count - 1; ++i)
            {
                var first = takasaChokeis[i];
                var next = takasaChokeis[i + 1];

                float firstTakasa = first.Takasa * c_MilliMeterToMeter;
                float nextTakasa = next.Takasa * c_MilliMeterToMeter;

                Vector2 firstXY;
                firstXY = Vector2.Zero;
                Vector2 nextXY;
                nextXY = Vector2.Zero;

                firstXY.X = first.X * c_MilliMeterToMeter;
                nextXY.X = next.X * c_MilliMeterToMeter;
                firstXY.Y = first.Y * c_MilliMeterToMeter;
                nextXY.Y = next.Y * c_MilliMeterToMeter;

                // Takasa values are ascending, so the first pair that brackets the height is the
                // only one needed.
                if (takasa >= firstTakasa && takasa <= nextTakasa) // 間に入るのはここ1箇所で，ここを見つけると抜ける。
                {
                    // 2点の樹芯位置を直線で補間して、任意高さにおける樹芯位置を求める。

                    if (Math.Abs(takasa - firstTakasa) < 1E-06)
                    {
                        // The measured diameter is passed on only when the height coincides with a
                        // sample within 1e-6 m. When both ends match, the upper sample wins.
                        jissokuChokei = first.JissokuChokei;
                    }

                    if (Math.Abs(takasa - nextTakasa) < 1E-06)
                    {
                        jissokuChokei = next.JissokuChokei;
                    }

                    Vector2 deltaXY = nextXY - firstXY;
                    float deltaT = nextTakasa - firstTakasa;
                    Vector2 div = deltaXY / deltaT;
                    Vector2 mul = div * (takasa - firstTakasa);
                    // For example, x 0.10 at 2.0 m and 0.14 at 3.0 m give x 0.112 at 2.3 m.
                    Vector2 ret = firstXY + mul;
                    return ret;
                }

                // Pairs already passed are skipped by later calls, which ask for greater heights.
                startIndex += 1;
            }

            // Returns (0,0) when no pair from startIndex onward brackets the height.
            return Vector2.Zero;
        }

        //------------------------------------------------------------------
        // 元データより上側
        //------------------------------------------------------------------
        private static Vector2 GetTreeCenterPosAboveOriginalData(float takasa, List<TakasaChokei> takasaChokeis)
        {
            var p = CalculateParameter.CalculateHoseiTakasaChokeis;

            // 上端2点の勾配を使う
            if (p.UseTop2PointsSlope_ForSlopeAboveOriginalData)
            {
                // Uses the two highest usable samples regardless of their spacing.
                return GetTreeCenterPosByTop2PointsSlope(takasa, takasaChokeis);
            }

            // 傾きを求めるのに使うデータの高さの範囲
            float DHeightOfTopRegion_ForSlopeAboveOriginalData = p.DHeightOfTopRegion_ForSlopeAboveOriginalData;

            int topIndex = takasaChokeis.Count - 1;
            var topTakasaChokei = takasaChokeis[topIndex];
            float bTakasaMeter = topTakasaChokei.Takasa * c_MilliMeterToMeter;

            // 上端から範囲内にある、いちばん低いデータを探す
            int lowestIndex = topIndex;
            // Walks down while the next lower sample is within the configured distance of the top.
            // For example, with a range of 1.0 and samples at 7.9, 8.2, 8.6 and 9.0 m, the walk
            // stops at 8.2.
            while (lowestIndex > 0 && bTakasaMeter - takasaChokeis[lowestIndex - 1].Takasa * c_MilliMeterToMeter <= DHeightOfTopRegion_ForSlopeAboveOriginalData)
            {
                --lowestIndex;
            }

            // 範囲内のデータが2点未満
            if (lowestIndex == topIndex)
            {
                // With no other sample near the top, the top position is kept unchanged for all
                // greater heights.
                return new Vector2(topTakasaChokei.X * c_MilliMeterToMeter, topTakasaChokei.Y * c_MilliMeterToMeter);
            }

            // いちばん低いデータと上端の2点の勾配で求める
            return GetTreeCenterPosByTop2PointsSlope(takasa, new List<TakasaChokei> { takasaChokeis[lowestIndex], topTakasaChokei });
        }

        //------------------------------------------------------------------
        // 元データより上側（末尾2点の勾配で求める）
        //------------------------------------------------------------------
        private static Vector2 GetTreeCenterPosByTop2PointsSlope(float takasa, List<TakasaChokei> takasaChokeis)
        {
            // 末尾の2個のデータを対象にする
            int lastCount = 2;
            // Callers always pass at least two items, which this method requires.
            TakasaChokei[] lastItems = new TakasaChokei[lastCount];

            int takasaChokeiCount = takasaChokeis.Count;
            int startIndex = takasaChokeiCount - lastCount;
            int index = 0;
            for (int i = startIndex; i < takasaChokeiCount; ++i)
            {
                lastItems[index] = takasaChokeis[i];
                ++index;
            }

            Vector2[] xyMeterArray = new Vector2[lastCount];
            float[] takasasMeter = new float[lastCount];
            for (int i = 0; i < lastCount; ++i)
            {
                TakasaChokei item = lastItems[i];
                xyMeterArray[i].X = item.X * c_MilliMeterToMeter;
                xyMeterArray[i].Y = item.Y * c_MilliMeterToMeter;
                takasasMeter[i] = item.Takasa * c_MilliMeterToMeter;
            }

            Vector2 dXY = xyMeterArray[1] - xyMeterArray[0];
            float dTakasa = takasasMeter[1] - takasasMeter[0];
            Vector2 div = dXY / dTakasa;

            int lastIndex = lastCount - 1;
            float temp = takasa - takasasMeter[lastIndex];
            Vector2 mul = div * temp;
            // Extrapolates from the highest of the two points along their slope per metre.
            Vector2 result = xyMeterArray[lastIndex] + mul;
            return result;
        }

        //------------------------------------------------------------------
        //【 高さの順に並べ替える 】
        //------------------------------------------------------------------
        private static void SortTakasaChokeis(
            ref List<TakasaChokei> takasaChokeis)
        {
            // Each Takasa is truncated to int before subtracting, so heights within the same whole
            // unit compare as equal. List.Sort does not keep the input order of equal items.
            Comparison<TakasaChokei> takasaChokeiComparer = (takasaChokeiA, takasaChokeiB) =>
           {
               float takasaA = takasaChokeiA.Takasa;
               float takasaB = takasaChokeiB.Takasa;
               int diff = (int)takasaA - (int)takasaB;
               return diff;
           };
            takasaChokeis.Sort(takasaChokeiComparer);
        }


    }

}
