/*
 * Keeps the time-limit announcement settings in a fixed XML file handled by ParametersXML: a
 * recorded assembly version plus a list of not-show flags per product and feature. SetParameters
 * loads or creates that file, then upgrades the stored version when the running assembly is newer.
 * UpdateParametersFile overwrites the file with whatever object it is given.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Windows.Forms;
using OWLLicenseChecker;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;

namespace OWLLicenseChecker.Parameters
{
    [XmlRoot("Parameters")]
    public class TimeLimitAnnounceParameters
    {
        [XmlElement("DLLVersion")]
        public string DLLVersion { get; set; }

        /// <summary>
        /// XmlElement on a list writes each item as its own NotShowFlagsList element directly under
        /// Parameters, with no wrapping element.
        /// </summary>
        [XmlElement("NotShowFlagsList")]
        public System.Collections.Generic.List<TimeLimitAnnounceNotShowFlags> NotShowFlagsList { get; set; }
    }


    public static class TimeLimitAnnounceParamXML
    {
        private static String ParamFileName = "TimeLimitAnnounceParameters.xml";

        public static TimeLimitAnnounceParameters SetParameters()
        {
            TimeLimitAnnounceParameters initialParameters = SetInitialParameters();
            TimeLimitAnnounceParameters parameters = ParametersXML.SetParameters(ParamFileName, initialParameters);

            //
            // DLLのバージョンを比較して、変更があったら更新する
            //

            System.Version parameterDLLVersion = new System.Version(parameters.DLLVersion);
            System.Version currentDLLVersion = new System.Version(initialParameters.DLLVersion);

            if (parameterDLLVersion.CompareTo(currentDLLVersion) < 0)
            {
                //
                // ファイルに記録されていたパラメータの DLLバージョンを現在のDLLバージョンに修正した
                // DLLバージョンを更新して、パラメータファイルに書き込む
                //
                parameters.DLLVersion = currentDLLVersion.ToString();
                ParametersXML.WriteParametersFile(ParamFileName, parameters);
            }

            return parameters;
        }

        public static void UpdateParametersFile(TimeLimitAnnounceParameters parameters)
        {
            ParametersXML.WriteParametersFile(ParamFileName, parameters);
        }

        public static TimeLimitAnnounceParameters SetInitialParameters()
        {
            TimeLimitAnnounceParameters initialParameters = new TimeLimitAnnounceParameters();

            // 現在のDLLのバージョンを記録する (このバージョンより上に変更があったらパラメータを再構成する)
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            initialParameters.DLLVersion = executingAssembly.GetName().Version.ToString();

            initialParameters.NotShowFlagsList = new List<TimeLimitAnnounceNotShowFlags>();
            return initialParameters;
        }
    }
}
