/*
 * Stores and loads one parameter object of any class type as an XML file in a per-assembly folder
 * under the user's roaming application data. Every public method builds its path through
 * getParametersFilePath, which creates that folder if needed. SetParameters combines the other
 * methods. It reads an existing file, or writes the given defaults when there is no file, and
 * falls back to the defaults whenever the read yields null.
 */
using System;
using System.CodeDom;
using System.Windows.Forms;
using OWLLicenseChecker;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;

namespace OWLLicenseChecker.Parameters
{
    public class ParametersXML
    {

        /// <param name="parametersFileName"></param>
        /// <param name="initialParameters"></param>
        /// <returns></returns>
        public static ParametersClass SetParameters<ParametersClass>(String parametersFileName, ParametersClass initialParameters) where ParametersClass : class
        {
            //
            // 制限案内表示 パラメータ設定
            //
            ParametersClass parameters;
            parameters = default(ParametersClass);

            String parametersFilePath = getParametersFilePath(parametersFileName);
            if (File.Exists(parametersFilePath))
            {
                // パラメータファイルが存在していれば、パラメータ読込
                parameters = ReadParametersFile<ParametersClass>(parametersFileName);
            }
            else
            {
                // パラメータファイルが存在していなければ、パラメータファイル新規作成
                WriteParametersFile<ParametersClass>(parametersFileName, initialParameters);
            }

            // ReadParametersFile returns null on any read or parse error. Parameters also stays
            // null when the file was just created. In both cases the method returns
            // initialParameters.
            if (parameters == null)
            {
                parameters = initialParameters;
            }

            return parameters;
        }


        public static void WriteParametersFile<ParametersClass>(string parametersFileName, ParametersClass parameters)  where ParametersClass : class
        {
            string parametersFile = getParametersFilePath(parametersFileName);
            XmlSerializer serializer = new XmlSerializer(typeof(ParametersClass));
            // StreamWriter opens in overwrite mode, so an existing file is replaced rather than
            // appended to. Errors here are not caught and reach the caller.
            StreamWriter writer = new StreamWriter(parametersFile);
            serializer.Serialize(writer, parameters);
            writer.Close();
        }

        public static ParametersClass ReadParametersFile<ParametersClass>(string parametersFileName)  where ParametersClass : class
        {
            ParametersClass parameters;
            // Any exception is swallowed and reported as null, such as a missing file, denied
            // access, or XML that does not match ParametersClass.
            try
            {
                string parametersFile = getParametersFilePath(parametersFileName);
                XmlSerializer serializer = new XmlSerializer(typeof(ParametersClass));

                using (StreamReader streamReader = new StreamReader(parametersFile))
                {
                    parameters = (ParametersClass)serializer.Deserialize(streamReader);
                }
            }
            catch
            {
                parameters = default(ParametersClass);
            }

            return parameters;
        }


        public static void DeleteParametersFile(string parametersFileName)
        {
            String parametersFilePath = getParametersFilePath(parametersFileName);
            Boolean fileExist = File.Exists(parametersFilePath);
            if (fileExist)
            {
                File.Delete(parametersFilePath);
            }
        }


        private static String GetAppSpecificParametersFolder()
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            String dllName = executingAssembly.GetName().Name;

            string pathApplicationDataCommon = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            // For example, an assembly whose simple name is OWLLicenseChecker gives the
            // ApplicationData folder followed by \OWLLicenseChecker.
            String pathApplicationData = pathApplicationDataCommon + "\\" + dllName;
            if (!File.Exists(pathApplicationData))
            {
                // Directory.CreateDirectory returns without error if the folder already exists, so
                // calling it on every path lookup does no harm.
                DirectoryInfo dirInfo = Directory.CreateDirectory(pathApplicationData);
            }

            return pathApplicationData;
        }

        private static String getParametersFilePath(string parametersFileName)
        {
            String pathApplicationData = GetAppSpecificParametersFolder();

            string filePath = pathApplicationData + "\\" + parametersFileName;

            return filePath;
        }
    }
}
