/*
 * Holds one parent-level node record: four string properties, each a plain get/set over a field
 * that starts as an empty string. It shares the NodeInfo base with ChildNodeInfo, and only
 * NodeLevel (1 here, 2 there) tells the two apart.
 */
using System;

namespace OWLNodeInfo
{
    public class ParentNodeInfo : NodeInfo
    {
        /// <summary>
        /// This replaces the base default of -1, so any object built through this constructor
        /// starts at level 1.
        /// </summary>
        public ParentNodeInfo()
        {
            //こっちが親データ
            NodeLevel = 1;
        }

        public string Rinpan
        {
            get { return rinpan; }
            set { rinpan = value; }
        }


        public string Prefecture
        {
            get { return prefecture; }
            set { prefecture = value; }
        }


        public string City
        {
            get { return city; }
            set { city = value; }
        }

        public string CountryCode
        {
            get { return countryCode; }
            set { countryCode = value; }
        }


        private string rinpan = String.Empty;
        private string prefecture = String.Empty;
        private string city = String.Empty;
        private string countryCode = String.Empty;
    }
}
