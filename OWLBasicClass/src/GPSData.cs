/*
 * Represents one measured position: X, Y, direction, sea level, accuracy, a comment, a ten-slot
 * ExtendValue array, a separate Mx/My pair and a GpsMeasuredData object. The four- and
 * five-argument constructors also store x and y in MeasuredData as longitude and latitude; the
 * other two leave MeasuredData with no data, so its IsUseable is false. Later changes to X or Y do
 * not update MeasuredData, and nothing here fills Mx or My.
 */
using System;

namespace OWLBasicClass
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class GpsData
    {
        /// <summary>
        /// Leaves Direction and SeaLevel at 0 and Accuracy at 999.99.
        /// </summary>
        public GpsData()
        {
            this.X = 00.00;
            this.Y = 00.00;
        }

        /// <summary>
        /// Sets only X and Y; MeasuredData keeps null data, so its Lon and Lat return NaN.
        /// </summary>
        public GpsData(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        public GpsData(double x, double y, double direction, double seaLevel)
        {
            this.X = x;
            this.Y = y;
            this.Direction = direction;
            this.SeaLevel = seaLevel;
            // After this call MeasuredData.Lon equals x and MeasuredData.Lat equals y, with
            // coordinate type LonLat.
            this.measuredData.SetLonLatData(x, y);
        }

        public GpsData(double x, double y, double direction, double seaLevel, double accuracy)
        {
            this.X = x;
            this.Y = y;
            this.Direction = direction;
            this.SeaLevel = seaLevel;
            this.accuracy = accuracy;
            this.measuredData.SetLonLatData(x, y);
        }

        /// <summary>
        /// Constructors without an accuracy argument leave this at 999.99.
        /// </summary>
        private double accuracy = 999.99;
        private double x;
        public double X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
            }
        }

        private double y;
        public double Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
            }
        }

        private double mx = 0;
        public double Mx
        {
            get
            {
                return mx;
            }
            set
            {
                mx = value;
            }
        }

        private double my = 0;
        public double My
        {
            get
            {
                return my;
            }
            set
            {
                my = value;
            }
        }

        private double direction;
        public double Direction
        {
            get
            {
                return direction;
            }
            set
            {
                direction = value;
            }
        }

        private double seaLevel;
        public double SeaLevel
        {
            get
            {
                return seaLevel;
            }
            set
            {
                seaLevel = value;
            }
        }

        public double Accuracy
        {
            get
            {
                return accuracy;
            }
            set
            {
                accuracy = value;
            }
        }

        /// <summary>
        /// Each instance gets its own GpsMeasuredData; the setter replaces it by reference.
        /// </summary>
        private GpsMeasuredData measuredData = new GpsMeasuredData();
        public GpsMeasuredData MeasuredData
        {
            get
            {
                return measuredData;
            }
            set
            {
                measuredData = value;
            }
        }

        private string comment = string.Empty;
        public string Comment
        {
            get
            {
                return comment;
            }
            set
            {
                comment = value;
            }
        }

        /// <summary>
        /// Ten zero-filled slots per instance; the setter accepts an array of any length.
        /// </summary>
        private double[] extendValue = new double[10];
        public double[] ExtendValue
        {
            get
            {
                return extendValue;
            }
            set
            {
                extendValue = value;
            }
        }

    }
}
