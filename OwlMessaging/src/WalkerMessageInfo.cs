/*
 * Carries a PCD file path and a step number from caller to service through the SetPcdfileInfo
 * operation of both contracts.
 */
namespace OwlMessaging
{
    public class WalkerMessageInfo
    {
        public string PcdFilePath
        {
            get { return pcdFilePath; }
            set { pcdFilePath = value; }
        }

        public int PcdStep
        {
            get { return pcdStep; }
            set { pcdStep = value; }
        }

        /// <summary>
        /// Defaults to string.Empty, so the parameterless constructor never leaves the path null.
        /// The other constructors store whatever they are given, null included.
        /// </summary>
        private string pcdFilePath = string.Empty;
        private int pcdStep;

        public WalkerMessageInfo()
        {
        }

        public WalkerMessageInfo(string pcdFilePath)
        {
            this.pcdFilePath = pcdFilePath;
            this.pcdStep = 0;
        }

        public WalkerMessageInfo(string pcdFilePath, int pcdStep)
        {
            this.pcdFilePath = pcdFilePath;
            this.pcdStep = pcdStep;
        }
    }
}
