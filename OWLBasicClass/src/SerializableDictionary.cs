/*
 * Extends Dictionary so XmlSerializer can write and read it as a list of KeyValuePair elements,
 * each holding a Key and a Value child. Those children contain whatever XmlSerializer produces for
 * TKey and TValue. WriteXml emits only the pair elements and leaves the wrapper element to the
 * caller, while ReadXml consumes the wrapper's start and end tags itself, as IXmlSerializable
 * expects.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace OWLBasicClass
{
    /// <summary>XMLシリアライズ可能なDictionary</summary>
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        /// <summary>キー要素名</summary>
        private static readonly string ELEMENT_KEY = "Key";
        /// <summary>値要素名</summary>
        private static readonly string ELEMENT_VALUE = "Value";
        /// <summary>キー・値ペア要素名</summary>
        private static readonly string ELEMENT_KEY_VALUE = "KeyValuePair";

        /// <summary>コンストラクタ</summary>
        public SerializableDictionary()
        {
        }

        /// <summary>
        /// Returning null is allowed by IXmlSerializable when no schema is supplied.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>XMLから読み込む</summary>
        public void ReadXml(XmlReader reader)
        {
            // Must be read before Read(), which moves the reader off the wrapper. For an empty
            // element such as <Dict/>, the Read call alone consumes it.
            bool isEmpty = reader.IsEmptyElement;
            reader.Read();
            if (isEmpty)
            {
                return;
            }

            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // Pairs are read until the wrapper's end tag. MoveToContent at the bottom skips
            // whitespace so this test sees the next element or the end tag.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement(ELEMENT_KEY_VALUE);

                reader.ReadStartElement(ELEMENT_KEY);
                // Deserialize consumes the type's own root element inside Key, for example
                // <string>.
                TKey entryKey = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement(ELEMENT_VALUE);
                TValue entryValue = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadEndElement();

                // Entries are added to whatever the dictionary already holds, and Dictionary.Add
                // throws ArgumentException on a duplicate key.
                this.Add(entryKey, entryValue);
                reader.MoveToContent();
            }
            // Consumes the wrapper's end tag, leaving the reader past this element for the caller.
            reader.ReadEndElement();
        }

        /// <summary>XMLへ書き込む</summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // Walks the keys and looks up each value by indexer. A string key "abc" is written as
            // <KeyValuePair><Key><string>abc</string></Key>…</KeyValuePair>.
            foreach (TKey entryKey in this.Keys)
            {
                writer.WriteStartElement(ELEMENT_KEY_VALUE);

                writer.WriteStartElement(ELEMENT_KEY);
                keySerializer.Serialize(writer, entryKey);
                writer.WriteEndElement();

                writer.WriteStartElement(ELEMENT_VALUE);
                valueSerializer.Serialize(writer, this[entryKey]);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
    }
}
