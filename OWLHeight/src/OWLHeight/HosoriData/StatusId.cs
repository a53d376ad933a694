/*
 * Treats a status ID as KOSON only when it equals Ryuboku.RYUBOKU_STATUS_KOSON; every other value,
 * zero included, gives false.
 */
using OWLBasicClass;

namespace OWLHeight.HosoriData
{
    /// <summary>
    /// 立木情報ステータスIDの判定
    /// </summary>
    internal static class StatusId
    {
        /// <summary>欠損部(枯損木)か</summary>
        /// <param name="statusId">立木情報ステータスID</param>
        /// <returns>判定結果</returns>
        internal static bool IsKessonbu(int statusId)
        {
            return (Ryuboku.RYUBOKU_STATUS_KOSON == statusId);
        }
    }
}
