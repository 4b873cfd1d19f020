/*
 * A contract for objects that read themselves from an XML element and write themselves to an XML
 * writer.
 */
using System.Xml;

namespace NETCommon.DataAccessLayer
{
    public interface IXmlDataObject
    {
        void ReadFromXml(XmlElement el);
        void WriteToXml(XmlWriter writer, bool writeElement);
    }
}
