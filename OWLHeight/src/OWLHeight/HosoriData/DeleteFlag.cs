/*
 * Tests a tree status flag for the SELECTED bit and for the DELETE bit separately; each check
 * looks at one bit only, so a flag can pass both.
 */
using OWLBasicClass;

namespace OWLHeight.HosoriData
{
    /// <summary>
    /// 立木状態フラグ(Ryuboku.Flag)の判定
    /// </summary>
    internal static class DeleteFlag
    {
        /// <summary>調査地内の木(選択状態)か</summary>
        /// <param name="flag">立木状態フラグ</param>
        /// <returns>状態判定</returns>
        internal static bool IsInChosachi(uint flag)
        {
            return (0 != (flag & (uint)Ryuboku.Flag.SELECTED));
        }

        /// <summary>調査地外の木(削除対象)か</summary>
        /// <param name="flag">立木状態フラグ</param>
        /// <returns>状態判定</returns>
        internal static bool IsOuter(uint flag)
        {
            return (0 != (flag & (uint)Ryuboku.Flag.DELETE));
        }
    }
}
