// Stand-in for the BaseClasses runtime library: written from the calls that JobApplication makes.
using System;
using System.Collections.Generic;
using System.Xml;

namespace BaseClasses.Data
{
    /// <summary>A record's key: the key columns' names with their values, kept in XML in URLs and view state.</summary>
    [Serializable]
    public class KeyValue
    {
        private readonly List<KeyValuePair<string, string>> _elements = new List<KeyValuePair<string, string>>();

        public int Count { get { return _elements.Count; } }

        public void AddElement(string columnName, string value)
        {
            _elements.Add(new KeyValuePair<string, string>(columnName, value));
        }

        public bool ContainsColumn(BaseColumn column)
        {
            return Find(column) != null;
        }

        public ColumnValue GetColumnValue(BaseColumn column)
        {
            string value = Find(column);
            return value == null ? null : new ColumnValue(value);
        }

        private string Find(BaseColumn column)
        {
            foreach (KeyValuePair<string, string> e in _elements)
                if (string.Equals(e.Key, column.InternalName, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(e.Key, column.UniqueName, StringComparison.OrdinalIgnoreCase))
                    return e.Value;
            return null;
        }

        internal IList<KeyValuePair<string, string>> Elements { get { return _elements; } }

        public string ToXmlString()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("KeyValue");
            doc.AppendChild(root);
            foreach (KeyValuePair<string, string> e in _elements)
            {
                XmlElement col = doc.CreateElement("Column");
                col.SetAttribute("Name", e.Key);
                col.InnerText = e.Value;
                root.AppendChild(col);
            }
            return doc.OuterXml;
        }

        public static bool IsXmlKey(string text)
        {
            return text != null && text.TrimStart().StartsWith("<KeyValue", StringComparison.Ordinal);
        }

        public static KeyValue XmlToKey(string xml)
        {
            if (!IsXmlKey(xml)) return null;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            KeyValue key = new KeyValue();
            foreach (XmlElement col in doc.DocumentElement.SelectNodes("Column"))
                key.AddElement(col.GetAttribute("Name"), col.InnerText);
            return key;
        }

        /// <summary>The values alone, separated by ':'.</summary>
        public override string ToString()
        {
            List<string> values = new List<string>();
            foreach (KeyValuePair<string, string> e in _elements) values.Add(e.Value);
            return string.Join(":", values.ToArray());
        }
    }
}
