/*
 * Describes a product whose id and name map to XML attributes. FeatureList is marked XmlIgnore, so
 * XmlSerializer neither reads nor writes it, and it is null after deserialization unless other
 * code sets it.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;

using System.Windows.Forms;

using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

using OWLLicenseChecker.Parameters;
using OWLLicenseChecker.TagItems;


namespace OWLLicenseChecker
{
    public class Product
    {
        /// プロダクトID
        [XmlAttribute("id")]
        public int ID { get; set; }
        /// プロダクト名
        [XmlAttribute("name")]
        public String Name { get; set; }

        /// プロダクトに含まれる機能リスト
        [XmlIgnore]
        public List<Feature> FeatureList { get; set; }
    }
}
