/*
 * Serializes the collection as a CollectionName element holding one ElementName child per item.
 * Subclasses name both elements and create empty items through CreateElement, and each item then
 * reads or writes its own content.
 */
using System.Xml;
using System.Xml.Schema;

namespace NETCommon.DataAccessLayer {
    public abstract class XmlDataObjectsEx<T> : XmlDataObjects<T> where T : XmlDataObject {
        
        public override void ReadFromXml(XmlElement el) {
            // Existing items are cleared first, so reading replaces the contents.
            Clear();
            if (el == null) return;

            foreach (XmlNode n in el.ChildNodes) {
                if (n.NodeType == XmlNodeType.Element && n.Name == ElementName) {
                    // A child that fails to read is skipped, and the remaining children still
                    // load.
                    try {
                        T o = CreateElement();
                        o.ReadFromXml(n as XmlElement);
                        Add(o);
                    } catch {}                
                }
            }
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement) {
            using (ElementRW r = new ElementRW(writer, writeElement ? CollectionName : "")) {
                foreach (T o in this) {
                    // ReadFromXml picks up only children named ElementName, so each item's own
                    // element has to use that name to be read back.
                    o.WriteToXml(writer, true);
                }
            }
        }

        protected abstract string ElementName {
            get;
        }

        protected abstract string CollectionName {
            get;
        }

        public abstract T CreateElement();
    }
}
