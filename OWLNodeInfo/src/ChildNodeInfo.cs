/*
 * Holds one child-level node record: six string properties, each a plain get/set over a backing
 * field. Every field starts as an empty string rather than null, and the constructor replaces the
 * base level of -1 with 2.
 */
using System;

namespace OWLNodeInfo
{
    public class ChildNodeInfo : NodeInfo
    {
        /// <summary>
        /// Setting NodeLevel here means code that branches on the level can tell this record from a
        /// ParentNodeInfo (1) or an unset NodeInfo (-1).
        /// </summary>
        public ChildNodeInfo()
        {
            //親データを持つので2
            NodeLevel = 2;
        }

        public string Shouhan
        {
            get { return shouhan; }
            set { shouhan = value; }
        }


        public string Jyushu
        {
            get { return jyushu; }
            set { jyushu = value; }
        }


        public string Area
        {
            get { return area; }
            set { area = value; }
        }

        public string AveJyuko
        {
            get { return aveJyuko; }
            set { aveJyuko = value; }
        }

        public string RyuokuCount
        {
            get { return ryuokuCount; }
            set { ryuokuCount = value; }
        }

        public string Zaiseki
        {
            get { return zaiseki; }
            set { zaiseki = value; }
        }
        /// <summary>
        /// The setters do not check for null, so these fields stay non-null only until a caller
        /// assigns null.
        /// </summary>
        private string shouhan = String.Empty;
        private string jyushu = String.Empty;
        private string area = String.Empty;
        private string aveJyuko = String.Empty;
        private string ryuokuCount = String.Empty;
        private string zaiseki = String.Empty;

    }
}
