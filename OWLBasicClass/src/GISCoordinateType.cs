namespace OWLBasicClass
{
    /// <summary>GIS座標の種類</summary>
    public enum GISCoordinateType
    {
        /// <summary>経度・緯度</summary>
        LonLat = 0,
        /// <summary>メルカトル</summary>
        Mercator = 1,
    }
}
