/*
 * Holds one Kui as plain properties: an id, planar PosX/PosY as float, Lon/Lat and Mx/My as
 * double, Height, GroundZ, SeaLevel, a Visible flag and a comment. It has no logic, and nothing
 * keeps the planar, geographic and Mercator pairs consistent with each other.
 */
namespace OWLBasicClass
{
    public class Kui
    {
        private int kuiId;

        public int KuiId
        {
            get { return kuiId; }
            set { kuiId = value; }
        }

        /// <summary>
        /// Planar positions are float while Lon/Lat and Mx/My are double, so values moved between
        /// them lose precision.
        /// </summary>
        private float posX;

        public float PosX
        {
            get { return posX; }
            set { posX = value; }
        }

        private float posY;

        public float PosY
        {
            get { return posY; }
            set { posY = value; }
        }

        private double lon;

        public double Lon
        {
            get { return lon; }
            set { lon = value; }
        }

        private double lat;

        public double Lat
        {
            get { return lat; }
            set { lat = value; }
        }

        private double mx;

        public double Mx
        {
            get { return mx; }
            set { mx = value; }
        }

        private double my;

        public double My
        {
            get { return my; }
            set { my = value; }
        }

        private float height;

        public float Height
        {
            get { return height; }
            set { height = value; }
        }

        private float groundZ;

        public float GroundZ
        {
            get { return groundZ; }
            set { groundZ = value; }
        }

        /// <summary>
        /// New instances start visible; every numeric property starts at 0.
        /// </summary>
        private bool visible = true;

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        private double seaLevel;

        public double SeaLevel
        {
            get { return seaLevel; }
            set { seaLevel = value; }
        }

        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string comment = string.Empty;

        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }
        
    }
}
