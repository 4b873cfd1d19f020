/*
 * Base class for objects that serialize themselves to XML. Subclasses supply ReadFromXml and
 * WriteToXml, and this class wraps them with string and file entry points. Writing goes through an
 * indented XmlWriter built by CreateXmlSettings, with writeElement true so the object emits its
 * own root element. Reading loads an XmlDocument with the resolver set to null and passes the
 * document element down.
 */
using System.IO;
using System.Xml;
using System.Text;
using System.Windows.Forms;

namespace NETCommon.DataAccessLayer {
    public abstract class XmlDataObject : IXmlDataObject {
        public virtual string ToXml(System.Xml.ConformanceLevel confLevel, bool omitXmlDecl) {
            StringBuilder xmlBuffer = new StringBuilder();
            // The writer has to be flushed and closed before the buffer holds the complete text.
            XmlWriter writer = XmlWriter.Create(xmlBuffer, CreateXmlSettings(confLevel, omitXmlDecl));
            WriteToXml(writer, true);
            writer.Flush();
            writer.Close();
            return xmlBuffer.ToString();
        }

        public virtual void ToFile(string filePath) {
            // File output keeps the XML declaration and requires a single-root document.
            XmlWriter writer = XmlWriter.Create(filePath, CreateXmlSettings(ConformanceLevel.Document, false));
            try {
                WriteToXml(writer, true);
                writer.Flush();
            } finally {
                writer.Close();
            }
        }

        public virtual void FromXml(string xml) {
            XmlDocument doc = new XmlDocument();
            // A null resolver keeps XmlDocument from fetching external DTDs and entities while
            // loading.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            ReadFromXml(doc.DocumentElement);
        }

        public virtual void FromFile(string filePath) {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filePath);
            ReadFromXml(doc.DocumentElement);
        }

        protected virtual XmlWriterSettings CreateXmlSettings(ConformanceLevel confLevel, bool omitXmlDecl) {
            return new XmlWriterSettings() { 
                    ConformanceLevel = confLevel,
                    OmitXmlDeclaration = omitXmlDecl,
                    Indent = true,
                    CloseOutput = true
            };
        }

        #region IXmlDataObject メンバ

        public abstract void ReadFromXml(System.Xml.XmlElement el);

        public abstract void WriteToXml(XmlWriter writer, bool writeElement);

        #endregion
    }
}
