/*
 * Wraps the list of tree records that SetTreeInfo sends to the Manager.
 */
using System.Collections.Generic;

namespace OwlMessaging
{
    /// <summary>
    /// 毎木調査結果の一覧
    /// </summary>
    public class WalkerTreeInfo
    {
        /// <summary>
        /// 立木情報の一覧
        /// </summary>
        List<TreePosItem> treePosItemList = new List<TreePosItem>();

        /// <summary>
        /// 立木情報の一覧
        /// </summary>
        public List<TreePosItem> TreePosItemList
        {
            get { return treePosItemList; }
            // The list starts empty, but the setter accepts any list, null included.
            set { treePosItemList = value; }
        }
    }
}
