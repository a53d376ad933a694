namespace OwlMessaging
{
    /// <summary>
    /// 立木情報を表すクラス
    /// </summary>
    public class TreePosItem
    {
        /// <summary>
        /// 通し番号
        /// </summary>
        private int id;

        /// <summary>
        /// X座標
        /// </summary>
        private float x;

        /// <summary>
        /// Y座標
        /// </summary>
        private float y;

        /// <summary>
        /// Z座標
        /// </summary>
        private float z;

        /// <summary>
        /// 中心線の高さ
        /// </summary>
        private float height;

        /// <summary>
        /// 胸高直径
        /// </summary>
        private float dbh;

        /// <summary>
        /// 通し番号
        /// </summary>
        public int ID
        {
            // No range checks anywhere in this class: duplicate IDs, negative sizes or NaN values
            // pass through unchanged.
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// X座標
        /// </summary>
        public float X
        {
            // Coordinates carry no unit or reference frame here, so sender and receiver must agree
            // on them.
            get { return x; }
            set { x = value; }
        }

        /// <summary>
        /// Y座標
        /// </summary>
        public float Y
        {
            get { return y; }
            set { y = value; }
        }

        /// <summary>
        /// Z座標
        /// </summary>
        public float Z
        {
            get { return z; }
            set { z = value; }
        }

        /// <summary>
        /// 中心線の高さ
        /// </summary>
        public float Height
        {
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// 胸高直径
        /// </summary>
        public float DBH
        {
            // Stored as float like the other values, so an unset item reports 0 for every field.
            get { return dbh; }
            set { dbh = value; }
        }
    }
}
