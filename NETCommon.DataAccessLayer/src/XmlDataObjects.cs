/*
 * Generic collection whose XML read and write both throw NotImplementedException; XmlDataObjectsEx
 * overrides both.
 */
using System;
using System.Xml; 
using System.Xml.Schema;

namespace NETCommon.DataAccessLayer {
    public class XmlDataObjects<T> : XmlDataObjectCollection<T> where T : XmlDataObject {
        
        public override void ReadFromXml(XmlElement el) {
            throw new NotImplementedException();
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement) {
            throw new NotImplementedException();
        }
    }
}
