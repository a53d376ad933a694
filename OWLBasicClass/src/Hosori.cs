/*
 * Groups HosoriItem entries, each tied to a RyubokuId and holding a TakasaChokei list plus
 * optional TreeAdditionalInfo. Hosori.Clone clones each item; HosoriItem.Clone gives the copy its
 * own list but puts the same TakasaChokei objects in it, and copies TreeAdditionalInfo member by
 * member.
 */
using System.Collections.Generic;

namespace OWLBasicClass
{
    public class Hosori
    {
        /// <summary>
        /// Public field created empty by the constructor; callers may replace it, and Clone
        /// iterates it directly.
        /// </summary>
        public List<HosoriItem> HosoriItems;

        public Hosori()
        {
            HosoriItems = new List<HosoriItem>();
        }

        /// <summary>
        /// 複製(各HosoriItemも複製する)
        /// </summary>
        public Hosori Clone()
        {
            Hosori clone = new Hosori();
            foreach (HosoriItem item in HosoriItems)
            {
                // A null entry stays null in the copy, keeping positions aligned with the source
                // list.
                clone.HosoriItems.Add(item?.Clone());
            }
            return clone;
        }
    }

    /// <summary>
    /// 高さ - 細り分布情報
    /// </summary>
    public class HosoriItem
    {
        public int RyubokuId;
        public List<TakasaChokei> TakasaChokeis;
        /// <summary>立木の付加情報</summary>
        public TreeAdditionalInfo TreeAdditionalInfo;

        /// <summary>
        /// Leaves TakasaChokeis null; Clone still gives the copy an empty list.
        /// </summary>
        public HosoriItem()
        {

        }

        public HosoriItem(int ryubokuId)
        {
            RyubokuId = ryubokuId;
            TakasaChokeis = new List<TakasaChokei>();
        }

        /// <summary>
        /// 複製(TakasaChokeiは同じものを新しいリストに入れる)
        /// </summary>
        public HosoriItem Clone()
        {
            HosoriItem clone = new HosoriItem(RyubokuId);
            if (TakasaChokeis != null)
            {
                clone.TakasaChokeis.AddRange(TakasaChokeis);
            }
            // Null stays null; otherwise the copy is independent, since TreeAdditionalInfo holds
            // only value-type fields and a string.
            clone.TreeAdditionalInfo = TreeAdditionalInfo?.Clone();
            return clone;
        }
    }

    /// <summary>
    /// 立木の付加情報
    /// </summary>
    public class TreeAdditionalInfo
    {
        /// <summary>樹種名</summary>
        public string JyushuName = string.Empty;
        /// <summary>立木状態フラグ(Ryuboku.Flag)</summary>
        public uint StatusFlag;
        /// <summary>立木情報ステータスID</summary>
        public int StatusId;
        /// <summary>胸高直径(cm)</summary>
        public float KyoukoChokei;
        /// <summary>樹高(m)</summary>
        public float Jyuko;
        /// <summary>枝下高(m)</summary>
        public float Edashitako;
        /// <summary>枝下高直径(cm)</summary>
        public float EdashitakoChokei;

        /// <summary>複製</summary>
        public TreeAdditionalInfo Clone()
        {
            return (TreeAdditionalInfo)MemberwiseClone();
        }
    }
}
