/*
 * Serves two modes. It either wraps an XmlElement to read child-element text as typed values with
 * defaults, or wraps an XmlWriter to emit child elements. In writer mode it can put the children
 * inside an enclosing element that the constructor opens and Dispose closes. Float, double and
 * decimal are parsed and written with the invariant culture, and date-times use the fixed pattern
 * yyyy/MM/dd HH:mm:ss, so values read back as written. The Get methods need an instance built from
 * an XmlElement, and the Write methods need one built from an XmlWriter.
 */
using System;
using System.Xml;
using System.Globalization;

namespace NETCommon.DataAccessLayer
{
    public class ElementRW : IDisposable {
        /// <summary>
        /// Source for the Get methods; it is null when the instance was built for writing.
        /// </summary>
        private XmlElement el = null;
        /// <summary>
        /// Target for the Write methods; Dispose sets it back to null.
        /// </summary>
        private XmlWriter writer = null;
        private string elementName = "";

        public ElementRW(XmlElement el) {
            this.el = el; 
        }

        /// <summary>
        /// A null or empty elementName writes the children straight into the writer's current
        /// element with no wrapper. Dispose applies the same test to decide whether to write an end
        /// tag.
        /// </summary>
        public ElementRW(XmlWriter writer, string elementName) {
            this.elementName = elementName;
            this.writer = writer;
            if (elementName != null && elementName != "") {
                writer.WriteStartElement(elementName);
            }
        }

        public bool HasValue(string col) {
            // XmlElement's string indexer returns the first child element with that name, or null
            // when there is none.
            return (el[col] != null);
        }

        public string GetString(string colName, string defaultValue) {
            // A missing child yields the default. A child that is present but empty yields an
            // empty string, not the default.
            if (el[colName] == null) return defaultValue;
            return el[colName].InnerText;
        }
        public string GetString(string colName) {
            return GetString(colName, "");
        }

        public bool GetBool(string colName, bool defaultValue) {
            bool val = false;
            // Missing or unparsable text, e.g. "yes", falls back to defaultValue. Boolean.TryParse
            // accepts True and False in any letter case.
            if (!Boolean.TryParse(GetString(colName), out val)) val = defaultValue;

            return val;
        }
        public bool GetBool(string colName) {
            return GetBool(colName, false); 
        }
        public Int32 GetInt32(string colName, Int32 defaultValue) {
            Int32 val = 0;
            // Example: text "12a" fails to parse, so defaultValue is returned.
            if (!Int32.TryParse(GetString(colName), out val)) val = defaultValue;

            return val;
        }
        public Int32 GetInt32(string colName) {
            return GetInt32(colName, 0);             
        }

        public float GetFloat(string colName, float defaultValue) {
            float val = 0;
            // NumberStyles.Any with the invariant culture accepts e.g. "1,234.5" as 1234.5, and it
            // matches the format WriteFloat writes.
            if (!Single.TryParse(GetString(colName), NumberStyles.Any, CultureInfo.InvariantCulture, out val)) val = defaultValue;
            return val;
        }
        public float GetFloat(string colName) {
            return GetFloat(colName, 0);             
        }
        public double GetDouble(string colName, double defaultValue) {
            double val = 0;
            if (!Double.TryParse(GetString(colName), NumberStyles.Any, CultureInfo.InvariantCulture, out val)) val = defaultValue;
            return val;
        }
        public double GetDouble(string colName) {
            return GetDouble(colName, 0);
        }
        public decimal GetDecimal(string colName, decimal defaultValue) {
            decimal val = 0;
            if (!Decimal.TryParse(GetString(colName), NumberStyles.Any,  CultureInfo.InvariantCulture, out val)) val = defaultValue;
            return val;
        }
        public decimal GetDecimal(string colName) {
            return GetDecimal(colName, Decimal.Zero);
        }
        public DateTime GetDateTime(string colName) {
            // Missing, empty or unparsable text yields the current local time rather than a fixed
            // default.
            DateTime dt = DateTime.Now;

            string s = GetString(colName);
            if (!String.IsNullOrEmpty(s)) {
                // Only the exact pattern written by WriteDateTime is accepted. A value with other
                // separators or without seconds fails and falls back to now.
                if (!DateTime.TryParseExact(s, "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt)) {
                    dt = DateTime.Now;
                }
            }
            return dt;
        }

        public void WriteDateTime(string colName, DateTime value) {
            // Same pattern that GetDateTime reads. The invariant culture keeps the '/' and ':'
            // separators literal.
            writer.WriteElementString(colName, value.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture));
        }

        public void WriteString(string colName, string value) {
            writer.WriteElementString(colName, value);
        }
        public void WriteBool(string colName, bool value) {
            // bool.ToString gives "True" or "False", which GetBool parses back.
            writer.WriteElementString(colName, value.ToString());
        }
        public void WriteInt32(string colName, int value) {
            writer.WriteElementString(colName, value.ToString());
        }

        public void WriteFloat(string colName, float value) {
            writer.WriteElementString(colName, value.ToString(CultureInfo.InvariantCulture));
        }

        public void WriteDouble(string colName, double value) {
            writer.WriteElementString(colName, value.ToString(CultureInfo.InvariantCulture));
        }

        public void WriteDecimal(string colName, decimal value) {
            writer.WriteElementString(colName, value.ToString(CultureInfo.InvariantCulture));
        }

        #region IDisposable メンバ

        /// <summary>
        /// Closes the wrapper element opened by the constructor, if there is one, then clears the
        /// writer field so a second Dispose writes nothing more. The XmlWriter itself is not closed
        /// here.
        /// </summary>
        public void Dispose() {
            if (writer != null) {
                if (elementName != null && elementName != "") {
                    writer.WriteEndElement();
                }
                writer = null;
                elementName = null;
            }
        }

        #endregion
    }
}
