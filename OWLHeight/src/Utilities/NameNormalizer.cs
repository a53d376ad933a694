/*
 * Maps tree-species name variants to canonical names and solves a two-by-two least-squares line
 * fit. NormalizeName compares a name against six groups of strings from StringTable and returns
 * the first string of the first group that holds it. ClassifyName sorts a name into one of four
 * categories by exact match. MatrixTransforms.FitLeastSquaresLine takes running sums of x, x², xy
 * and y, builds the normal-equation matrix, and inverts it with OpenTK's Matrix2 to get slope and
 * intercept; Transform and RowProducts do the matrix-vector product.
 */
using System;
using System.Collections.Generic;
using OpenTK;

namespace Utilities
{
    /// <summary>
    /// Stateless helper; every member is static and reads its strings from StringTable on each
    /// call.
    /// </summary>
    internal class NameNormalizer
    {
        /// <summary>
        /// Checks run in a fixed order and the first match wins, so a name is never put in more
        /// than one category.
        /// </summary>
        internal static NameCategory ClassifyName(string name)
        {
            // Each check builds a one-entry list and tests membership, which amounts to an exact
            // equality test against that single string.
            bool isPrimary = ContainsEntry(new List<string>()
            {
                (string)StringTable.DecodeString07(),
            }, name);
            if (isPrimary)
            {
                return NameCategory.Primary;
            }
            bool isSecondary = ContainsEntry(new List<string>()
            {
                (string)StringTable.DecodeString10(),
            }, name);
            if (isSecondary)
            {
                return NameCategory.Secondary;
            }
            bool isTertiary = ContainsEntry(new List<string>()
            {
                (string)StringTable.DecodeString18(),
            }, name);
            if (isTertiary)
            {
                return NameCategory.Tertiary;
            }

            // Any name not equal to one of the three tested strings, null included, falls through
            // to Other.
            return NameCategory.Other;
        }

        private static bool ContainsEntry(List<string> list, string value)
        {
            // IndexOf gives −1 when the value is absent, so a missing entry yields false.
            var index = list.IndexOf(value);
            bool found = index >= 0;
            return found;
        }

        /// <summary>
        /// The canonical values of the first, second and fourth groups are the same strings
        /// ClassifyName tests for Primary, Secondary and Tertiary, so normalising before
        /// classifying lets those variants reach those categories.
        /// </summary>
        internal static string NormalizeName(string name)
        {
            // If no group matches, the input is returned unchanged, and a null input comes back as
            // null because every comparison is false.
            var normalized = name;
            // All comparisons are done before the cascade below; which group wins depends only on
            // the order of the else-if chain.
            bool first1 = StringMatchers.IsMatch01(name, (string)StringTable.DecodeString07());
            bool first2 = StringMatchers.IsMatch02(name, (string)StringTable.DecodeString07());
            bool first3 = StringMatchers.IsMatch03(name, (string)StringTable.DecodeString08());
            bool first4 = StringMatchers.IsMatch04(name, (string)StringTable.DecodeString09());

            // Second group: its canonical value is the string compared in second1 and second2.
            bool second1 = StringMatchers.IsMatch05(name, (string)StringTable.DecodeString10());
            bool second2 = StringMatchers.IsMatch06(name, (string)StringTable.DecodeString10());
            bool second3 = StringMatchers.IsMatch07(name, (string)StringTable.DecodeString11());
            bool second4 = StringMatchers.IsMatch08(name, (string)StringTable.DecodeString12());

            // Third group: six comparisons whose canonical value is the string compared in third1
            // and third2.
            bool third1 = StringMatchers.IsMatch09(name, (string)StringTable.DecodeString13());
            bool third2 = StringMatchers.IsMatch10(name, (string)StringTable.DecodeString13());
            bool third3 = StringMatchers.IsMatch11(name, (string)StringTable.DecodeString14());
            bool third4 = StringMatchers.IsMatch12(name, (string)StringTable.DecodeString15());
            bool third5 = StringMatchers.IsMatch13(name, (string)StringTable.DecodeString16());
            bool third6 = StringMatchers.IsMatch14(name, (string)StringTable.DecodeString17());

            // Fourth group: canonical value is the string compared in fourth1 and fourth2.
            bool fourth1 = StringMatchers.IsMatch15(name, (string)StringTable.DecodeString18());
            bool fourth2 = StringMatchers.IsMatch16(name, (string)StringTable.DecodeString18());
            bool fourth3 = StringMatchers.IsMatch17(name, (string)StringTable.DecodeString19());
            bool fourth4 = StringMatchers.IsMatch18(name, (string)StringTable.DecodeString20());
            bool fourth5 = StringMatchers.IsMatch19(name, (string)StringTable.DecodeString21());
            bool fourth6 = StringMatchers.IsMatch20(name, (string)StringTable.DecodeString22());

            // Fifth group: canonical value is the string compared in fifth1 and fifth2.
            bool fifth1 = StringMatchers.IsMatch21(name, (string)StringTable.DecodeString23());
            bool fifth2 = StringMatchers.IsMatch22(name, (string)StringTable.DecodeString23());
            bool fifth3 = StringMatchers.IsMatch23(name, (string)StringTable.DecodeString24());
            bool fifth4 = StringMatchers.IsMatch24(name, (string)StringTable.DecodeString25());
            bool fifth5 = StringMatchers.IsMatch25(name, (string)StringTable.DecodeString26());
            bool fifth6 = StringMatchers.IsMatch26(name, (string)StringTable.DecodeString27());

            // Sixth group: canonical value is the string compared in sixth1 and sixth2.
            bool sixth1 = StringMatchers.IsMatch27(name, (string)StringTable.DecodeString28());
            bool sixth2 = StringMatchers.IsMatch28(name, (string)StringTable.DecodeString28());
            bool sixth3 = StringMatchers.IsMatch29(name, (string)StringTable.DecodeString29());
            bool sixth4 = StringMatchers.IsMatch30(name, (string)StringTable.DecodeString30());
            bool sixth5 = StringMatchers.IsMatch31(name, (string)StringTable.DecodeString31());
            bool sixth6 = StringMatchers.IsMatch32(name, (string)StringTable.DecodeString32());

            // Group order sets precedence: a name matching strings in two groups takes the earlier
            // group's canonical value.
            if (first1 || first2 || first3 || first4)
            {
                normalized = (string)StringTable.DecodeString07();
            }
            else if (second1 || second2 || second3 || second4)
            {
                normalized = (string)StringTable.DecodeString10();
            }
            else if (third1 || third2 || third3 || third4 || third5 || third6)
            {
                normalized = (string)StringTable.DecodeString13();
            }
            else if (fourth1 || fourth2 || fourth3 || fourth4 || fourth5 || fourth6)
            {
                normalized = (string)StringTable.DecodeString18();
            }
            else if (fifth1 || fifth2 || fifth3 || fifth4 || fifth5 || fifth6)
            {
                normalized = (string)StringTable.DecodeString23();
            }
            else if (sixth1 || sixth2 || sixth3 || sixth4 || sixth5 || sixth6)
            {
                normalized = (string)StringTable.DecodeString28();
            }

            return normalized;
        }

        /// <summary>
        /// Each of the matchers below applies the C# string == operator, which compares by ordinal
        /// value and treats two nulls as equal.
        /// </summary>
        internal class StringMatchers
        {
            internal static bool IsMatch01(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch02(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch03(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch04(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch05(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch06(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch07(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch08(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch09(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch10(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch11(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch12(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch13(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch14(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch15(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch16(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch17(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch18(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch19(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch20(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch21(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch22(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch23(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch24(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch25(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch26(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch27(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch28(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch29(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch30(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch31(string left, string right)
            {
                bool result = left == right;
                return result;
            }

            internal static bool IsMatch32(string left, string right)
            {
                bool result = left == right;
                return result;
            }
        }

        /// <summary>
        /// Result of ClassifyName; Other covers every name the three checks miss.
        /// </summary>
        internal enum NameCategory
        {
            Primary = 0,
            Secondary = 1,
            Tertiary = 2,
            Other = 3
        }
    }

    /// <summary>
    /// Fits a straight line from accumulated sums using OpenTK's two-by-two matrix types.
    /// </summary>
    internal static class MatrixTransforms
    {
        /// <summary>
        /// Computes matrix·vector: each output component is the dot product of one matrix row with
        /// the vector.
        /// </summary>
        internal static Vector2 Transform(Matrix2 matrix, Vector2 vector)
        {
            return new Vector2()
            {
                X = RowProducts.DotRow0(matrix.Row0, vector), Y = RowProducts.DotRow1(matrix.Row1, vector)
            };
        }

        /// <summary>
        /// 累積和から最小二乗法で直線 y = intercept + slope・x を求める。
        /// </summary>
        /// <param name="sumX">Σx</param>
        /// <param name="sumXX">Σx²</param>
        /// <param name="sumXY">Σxy</param>
        /// <param name="sumY">Σy</param>
        /// <param name="count">データ数</param>
        /// <param name="slope">傾き</param>
        /// <param name="intercept">切片</param>
        /// <returns>直線が求まったか(データが2点未満、または行列が特異なときはfalse)</returns>
        internal static bool FitLeastSquaresLine(float sumX, float sumXX, float sumXY, float sumY, int count, out float slope, out float intercept)
        {
            // The outs are zeroed first so that callers get 0 for both on every failure path.
            slope = 0f;
            intercept = 0f;
            // One point cannot fix both slope and intercept, so the fit needs at least two.
            if (count < 2)
            {
                return false;
            }

            // 正規方程式 [[Σx², Σx], [Σx, n]]・(slope, intercept) = (Σxy, Σy)
            Matrix2 matrix = new Matrix2(sumXX, sumX, sumX, count);
            // The determinant n·Σx² − (Σx)² is zero when all x are equal; the tolerance scales
            // with n·Σx² so the test is relative, and if Σx² is 0 both sides are 0 and the fit
            // fails. Example: x 0.2 twice gives 2·0.08 − 0.4² = 0.
            if (Math.Abs(matrix.Determinant) <= 1e-6f * Math.Abs(sumXX * count))
            {
                return false;
            }

            // Example: points (1,3) and (2,5) give Σx 3, Σx² 5, Σxy 13, Σy 8, n 2; determinant 1,
            // inverse [[2,−3],[−3,5]], so slope 26 − 24 = 2 and intercept −39 + 40 = 1, the line y
            // = 1 + 2x.
            Vector2 solution = Transform(Matrix2.Invert(matrix), new Vector2(sumXY, sumY));
            slope = solution.X;
            intercept = solution.Y;
            return true;
        }

        /// <summary>
        /// DotRow0 and DotRow1 compute the same sum of component products; Transform uses one per
        /// output component.
        /// </summary>
        internal class RowProducts
        {
            internal static float DotRow0(Vector2 row, Vector2 vector)
            {
                var product = Vector2.Dot(row, vector);
                return product;
            }

            internal static float DotRow1(Vector2 row, Vector2 vector)
            {
                var product = Vector2.Dot(row, vector);
                return product;
            }
        }
    }
}
