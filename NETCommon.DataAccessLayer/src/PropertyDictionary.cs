/*
 * String key/value store that serializes to XML as one child element per key under a
 * PropertyDictionary root. The typed Write methods store values as text via ToString. The typed
 * Read methods parse that text back, falling back to a default when the key is missing or the text
 * does not parse. ReadFromXml replaces the whole content with the element's children. FromXml
 * ignores empty input and swallows parse errors, so content loaded earlier stays when the XML
 * cannot be loaded.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace NETCommon.DataAccessLayer {
    public class PropertyDictionary : XmlDataObject {
        /// <summary>
        /// Keys become XML element names when written, so they have to be valid element names.
        /// </summary>
        private Dictionary<string, string> dict = new Dictionary<string, string>();

        public void Clear() {
            dict.Clear();
        }

        public void WriteInt32(string name, int value) {
            // Writing to an existing key overwrites its value.
            dict[name] = value.ToString();
        }

        public void WriteBool(string name, bool value) {
            dict[name] = value.ToString();
        }

        public void WriteString(string name, string value) {
            dict[name] = value;
        }

        public int ReadInt32(string name, int def) {
            int ret = 0;
            // The default's own text is the fallback string, so a missing key parses back to def.
            // A stored value that is not a number also returns def.
            if (Int32.TryParse(ReadString(name, def.ToString()), out ret)) {
                return ret;
            } else {
                return def;
            }
        }

        public int ReadInt32(string name) {
            return ReadInt32(name, 0);
        }

        public bool ReadBool(string name, bool def) {
            bool ret = false;
            if (Boolean.TryParse(ReadString(name, def.ToString()), out ret)) {
                return ret;
            } else {
                return def;
            }
        }

        public bool ReadBool(string name) {
            return ReadBool(name, false);
        }

        public string ReadString(string name, string def) {
            if (dict.ContainsKey(name)) {
                return dict[name];
            }
            return def;
        }

        public string ReadString(string name) {
            return ReadString(name, "");
        }

        public string ToXml() {
            // Writes a complete document without an XML declaration, rooted at PropertyDictionary.
            return base.ToXml(ConformanceLevel.Document, true);
        }

        public override void FromXml(string xml) {
            try {
                if (!String.IsNullOrEmpty(xml)) {
                    base.FromXml(xml);
                }
            } catch { }
        }

        public override void ReadFromXml(XmlElement el) {
            // Clearing first means keys absent from the new element do not survive. A null element
            // leaves the dictionary empty.
            Clear();
            if (el == null) return;

            // Only direct child elements are read; text and comments are skipped. A repeated name
            // keeps the last value.
            foreach (XmlNode n in el.ChildNodes) {
                if (n.NodeType == XmlNodeType.Element) {
                    string key = n.Name;
                    string value  = n.InnerText;
                    dict[key] = value;
                }
            }
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement) {
            using (ElementRW r = new ElementRW(writer,
                writeElement ? "PropertyDictionary" : "")) {
                foreach (KeyValuePair<string, string> p in dict) {
                    r.WriteString(p.Key, p.Value);
                }
            }
        }
    }
}
