/*
 * Base node record whose level stays -1 until something sets it.
 */
namespace OWLNodeInfo
{
    public class NodeInfo
    {
        public int NodeLevel
        {
            get { return nodeLevel; }
            set { nodeLevel = value; }
        }

        private int nodeLevel = -1;
    }
}
