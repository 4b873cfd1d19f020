/*
 * List of column descriptors for displaying a collection, filled at construction. GetColumns
 * returns a copy, so callers cannot change the stored list.
 */
using System.Collections.Generic;

namespace NETCommon.DataAccessLayer {
    public class XmlDataObjectView {
        private List<XmlDataObjectViewColumn> columns = new List<XmlDataObjectViewColumn>();

        public XmlDataObjectViewColumn[] GetColumns() {
            return columns.ToArray();
        }

        public XmlDataObjectView(XmlDataObjectViewColumn[] columns) {
            this.columns.AddRange(columns);
        }
    }
}
