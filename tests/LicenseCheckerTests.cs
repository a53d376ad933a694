/*
 * Checks how the time-limit announcement parameters are saved and read back, and how an info
 * document is parsed into product and feature tag lists. Each test gets its own temporary folder,
 * and XDG_CONFIG_HOME is pointed into it, so every test starts with no parameters file. Dispose
 * restores the variable and removes the folder. The tests create, update and version-check the
 * file through TimeLimitAnnounceParamXML. They then read it straight from disk through
 * ParametersXML to confirm what was written.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using OWLLicenseChecker.Parameters;
using OWLLicenseChecker.TagItems;
using Xunit;

namespace OWLTests
{
    /// <summary>
    /// 制限案内表示のパラメータとライセンス情報のタグ(OWLLicenseChecker)。
    /// ApplicationData は一時フォルダに向ける (Mono は XDG_CONFIG_HOME から求める)。
    /// </summary>
    public class LicenseCheckerTests : IDisposable
    {
        private const string ParamFileName = "TimeLimitAnnounceParameters.xml";
        /// <summary>
        /// A GUID in "N" format (32 hex digits, no hyphens) gives each test instance its own
        /// folder, because xUnit builds a new instance for every test.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "owl-license-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before the constructor overrides it. It may be null if the variable was unset,
        /// and passing null back in Dispose removes the variable.
        /// </summary>
        private readonly string savedConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public LicenseCheckerTests()
        {
            Directory.CreateDirectory(this.folder);
            // The config subfolder is not created here, so a read before any write finds no file,
            // as the first test's null assertion relies on.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(this.folder, "config"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", this.savedConfigHome);
            // The recursive delete also clears everything the library wrote under config.
            Directory.Delete(this.folder, true);
        }

        private static string CurrentVersion
        {
            // The expected DLLVersion is the string form of the library assembly's version,
            // compared with the value stored in the file.
            get { return typeof(TimeLimitAnnounceParamXML).Assembly.GetName().Version.ToString(); }
        }

        [Fact]
        public void SetParametersCreatesTheFileWithTheDllVersion()
        {
            // No file exists yet, so the read returns null instead of throwing.
            Assert.Null(ParametersXML.ReadParametersFile<TimeLimitAnnounceParameters>(ParamFileName));

            // With no file present, SetParameters builds defaults stamped with the current version
            // and writes them out, which the last assertion confirms on disk.
            TimeLimitAnnounceParameters parameters = TimeLimitAnnounceParamXML.SetParameters();

            Assert.Equal(CurrentVersion, parameters.DLLVersion);
            Assert.Empty(parameters.NotShowFlagsList);
            Assert.Equal(CurrentVersion, ParametersXML.ReadParametersFile<TimeLimitAnnounceParameters>(ParamFileName).DLLVersion);
        }

        [Fact]
        public void SavedFlagsComeBack()
        {
            TimeLimitAnnounceParameters parameters = TimeLimitAnnounceParamXML.SetParameters();
            // Only TwoMonth is set, so OneMonth and ThreeMonth keep their default false, as the
            // comparison below expects.
            parameters.NotShowFlagsList.Add(new TimeLimitAnnounceNotShowFlags { ProductID = 3, FeatureID = 7, TwoMonth = true });
            TimeLimitAnnounceParamXML.UpdateParametersFile(parameters);

            // The second SetParameters call reads the saved file instead of recreating it. Single
            // fails if the flag entry was lost or duplicated.
            TimeLimitAnnounceNotShowFlags flags = TimeLimitAnnounceParamXML.SetParameters().NotShowFlagsList.Single();

            // Boxing the five fields into object arrays compares them in one assertion, and the
            // boxed int and bool elements compare by value.
            Assert.Equal(new object[] { 3, 7, false, true, false }, new object[] { flags.ProductID, flags.FeatureID, flags.OneMonth, flags.TwoMonth, flags.ThreeMonth });
        }

        [Fact]
        public void OlderDllVersionIsRewritten()
        {
            // A file whose DLLVersion differs from the loaded assembly's must come back with the
            // current version, both in memory and on disk.
            TimeLimitAnnounceParameters old = TimeLimitAnnounceParamXML.SetInitialParameters();
            old.DLLVersion = "0.9.0.0";
            ParametersXML.WriteParametersFile(ParamFileName, old);

            Assert.Equal(CurrentVersion, TimeLimitAnnounceParamXML.SetParameters().DLLVersion);
            Assert.Equal(CurrentVersion, ParametersXML.ReadParametersFile<TimeLimitAnnounceParameters>(ParamFileName).DLLVersion);
        }

        [Fact]
        public void DeleteParametersFileRemovesIt()
        {
            TimeLimitAnnounceParamXML.SetParameters();

            // The file exists at this point because SetParameters created it. Afterwards the read
            // returns null, just as for a file that was never written.
            ParametersXML.DeleteParametersFile(ParamFileName);

            Assert.Null(ParametersXML.ReadParametersFile<TimeLimitAnnounceParameters>(ParamFileName));
        }

        [Fact]
        public void InfoDocumentIsReadIntoTagItems()
        {
            // Both tag types are read from the same document, and each keeps only its own
            // elements: two products with id and name, and two features with id only.
            const string info = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><info>"
                + "<product id=\"12\" name=\"OWL Manager\"/><product id=\"13\" name=\"OWL Walker\"/>"
                + "<feature id=\"5\"/><feature id=\"6\"/></info>";

            ProductTagItems products = (ProductTagItems)new XmlSerializer(typeof(ProductTagItems)).Deserialize(new StringReader(info));
            FeatureTagItems features = (FeatureTagItems)new XmlSerializer(typeof(FeatureTagItems)).Deserialize(new StringReader(info));

            // The lists are compared in document order.
            Assert.Equal(new[] { 12, 13 }, products.ProductList.Select(p => p.ID));
            Assert.Equal(new[] { "OWL Manager", "OWL Walker" }, products.ProductList.Select(p => p.Name));
            Assert.Equal(new[] { 5, 6 }, features.FeatureList.Select(f => f.ID));
        }
    }
}
