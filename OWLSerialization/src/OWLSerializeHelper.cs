/*
 * Keeps one shared key code string, starting empty, in a single static instance that callers reach
 * through GetInstance.
 */
using System.Xml.Serialization;

namespace OWLSerialization
{
    public class OWLSerializeHelper
    {
        private static OWLSerializeHelper instance { get; set; } = new OWLSerializeHelper();

        private OWLSerializeHelper() { }

        public static OWLSerializeHelper GetInstance()
        => instance;

        private string targetKeyCode { get; set; } = string.Empty;

        // Getter and setter for targetKeyCode
        public string GetTargetKeyCode() => GetInstance().targetKeyCode;
        /// <summary>
        /// Both accessors go through GetInstance, so they read and write the shared instance's
        /// value whichever reference they are called on.
        /// </summary>
        public void SetTargetKeyCode(string keyCode) => GetInstance().targetKeyCode = keyCode;
    }
}
