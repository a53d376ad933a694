using System.Collections.Generic;

namespace OWLBasicClass
{
    public class Hosori
    {
        public List<HosoriItem> HosoriItems;

        public Hosori()
        {
            HosoriItems = new List<HosoriItem>();
        }
    }

    /// <summary>
    /// 高さ - 細り分布情報
    /// </summary>
    public class HosoriItem
    {
        public int RyubokuId;
        public List<TakasaChokei> TakasaChokeis;

        public HosoriItem()
        {

        }

        public HosoriItem(int ryubokuId)
        {
            RyubokuId = ryubokuId;
            TakasaChokeis = new List<TakasaChokei>();
        }
    }
}
