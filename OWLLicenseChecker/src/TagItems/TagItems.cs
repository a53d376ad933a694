/*
 * Four wrapper classes share the root element name info. Each holds one list whose items appear as
 * repeated direct children named hasp, session, product or feature, with no wrapping element.
 * Which class fits a document therefore depends on its children, not on its root.
 */
using System.CodeDom;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace OWLLicenseChecker.TagItems
{
    [XmlRoot("info")]
    public class HASPTagItems
    {
        [XmlElement("hasp")]
        public System.Collections.Generic.List<HASPInfo> HaspList { get; set; }
    }

    [XmlRoot("info")]
    public class SessionTagItems
    {
        [XmlElement("session")]
        public System.Collections.Generic.List<Session> SessionList { get; set; }
    }

    [XmlRoot("info")]
    public class ProductTagItems
    {
        [XmlElement("product")]
        public System.Collections.Generic.List<Product> ProductList { get; set; }
    }

    [XmlRoot("info")]
    public class FeatureTagItems
    {
        [XmlElement("feature")]
        public System.Collections.Generic.List<Feature> FeatureList { get; set; }
    }
}
