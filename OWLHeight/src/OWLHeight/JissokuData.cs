using System.Collections.Generic;

namespace OWLHeight
{
    /// <summary>
    /// 実測データ(樹高曲線を決める樹種の実測木)
    /// </summary>
    public class JissokuData
    {
        /// <summary>
        /// 樹種名リスト
        /// </summary>
        public List<string> JyushuNameList { get; set; } = new List<string>();

        /// <summary>
        /// 実測木リスト
        /// </summary>
        public List<JissokuDataItem> ItemList { get; set; } = new List<JissokuDataItem>();
    }

    /// <summary>
    /// 実測木一本のデータ
    /// </summary>
    public class JissokuDataItem
    {
        /// <summary>
        /// 胸高直径(cm)
        /// </summary>
        public float KyoukoChokei { get; set; }

        /// <summary>
        /// 樹高(m)
        /// </summary>
        public float Jyuko { get; set; }
    }
}
