/*
 * Holds three boolean not-show flags for one ProductID and FeatureID pair, which XmlSerializer
 * stores as elements. InitializeNotShowFlags clears all three flags and leaves both IDs unchanged.
 */
using System.CodeDom;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

namespace OWLLicenseChecker.Parameters
{
    public class TimeLimitAnnounceNotShowFlags
    {
        public int ProductID { get; set; }

        public int FeatureID { get; set; }

        public bool OneMonth { get; set; }

        public bool TwoMonth { get; set; }

        public bool ThreeMonth { get; set; }

        public void InitializeNotShowFlags()
        {
            OneMonth = false;
            TwoMonth = false;
            ThreeMonth = false;
        }
    }
}
