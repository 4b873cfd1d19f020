/*
 * Reads values from XML elements by child name, either from one fixed element or by stepping
 * through the sibling elements that share a record name under a parent. Read moves to the next
 * record element, and the getters read children of the current one. A missing child gives the
 * default, but text that cannot be parsed throws.
 */
using System.Xml;

namespace NETCommon.DataAccessLayer
{
    public class DbxReader
    {
        public DbxReader(XmlElement el)
        {
            this.el = el;
        }

        /// <summary>
        /// In this mode no record is current until Read has returned true, so the getters cannot be
        /// used before that.
        /// </summary>
        public DbxReader(XmlElement elParent, string recordElementName)
        {
            this.recordElementName = recordElementName;
            this.elParent = elParent;
        }

        public string GetString(string elementName, string defaultValue)
        {
            if (el[elementName] == null)
                return defaultValue;
            return el[elementName].InnerText;
        }

        public string GetString(string elementName)
        {
            return GetString(elementName, "");
        }

        /// <summary>
        /// The default is turned into text and parsed again. A present element whose text is not an
        /// integer throws FormatException.
        /// </summary>
        public int GetInt32(string elementName, int defaultValue)
        {
            return int.Parse(GetString(elementName, defaultValue.ToString()));
        }

        public bool GetBool(string elementName, bool defaultValue)
        {
            return bool.Parse(GetString(elementName, defaultValue.ToString()));
        }

        /// <summary>
        /// In single-element mode this always returns false. The first call takes the first child
        /// with the record name, and later calls step over siblings, skipping text, comments and
        /// other element names. Once none is left, finished stays true.
        /// </summary>
        public bool Read()
        {
            if (recordElementName == null || elParent == null) return false;
            if (finished) return false;
            if (el == null)
            {
                el = elParent[recordElementName];
                return el != null;
            }
            XmlNode node = el;
            while ((node = node.NextSibling) != null)
            {
                if (node.NodeType == XmlNodeType.Element && node.Name == recordElementName)
                    break;
            }
            el = node as XmlElement;
            if (el == null) finished = true;
            return el != null;
        }

        private XmlElement el;
        private XmlElement elParent;
        private string recordElementName;
        private bool finished;
    }
}
