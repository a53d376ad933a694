/*
 * Maps an XML element whose id attribute is read into an integer ID.
 */
using System.Xml.Serialization;

namespace OWLLicenseChecker
{
    public class Session
    {
        /// セッションID
        [XmlAttribute("id")]
        public int ID { get; set; }
    }
}
