/*
 * Plugins expose identifying values and a parameterless Run entry point; a host supplies its Form
 * through IPluginHost and passes data in a container holding a path and an untyped object array.
 */
using System;
using System.Windows.Forms;

namespace OWLPlugin
{
    /// <summary>
    /// Serializing the container also serializes each element of Data, which must itself be
    /// serializable.
    /// </summary>
    [Serializable]
    public class OWLPluginContainer
    {
        private string chosaDataPath = null;
        
        public string ChosaDataPath
        {
            get { return this.chosaDataPath; }
            set { this.chosaDataPath = value; }
        }

        private object[] data;
        public object[] Data
        {
            get { return this.data; }
            set { this.data = value; }
        }
    }

    public interface IOWLPlugin
    {
        int ProductID { get; }
        int FeatureID { get; }

        string PluginName { get; }
        string Version { get; }

        bool needChosaData { get; set; }
        IPluginHost Host { get; set; }
        OWLPluginContainer Container { get; set; }

        void Run();
    }

    public interface IPluginHost
    {
        Form HostForm { get; }
    }

}
