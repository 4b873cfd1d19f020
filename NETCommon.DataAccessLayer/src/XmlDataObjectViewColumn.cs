/*
 * Describes one display column: property name, header text, width and a DataPropertyType, which
 * ClsType maps to the .NET type the column's values have.
 */
using System;

namespace NETCommon.DataAccessLayer {
    public class XmlDataObjectViewColumn {
        private DataPropertyType type = DataPropertyType.Text;
        private string name = "";
        private string headerText = "";
        private int width = 100;

        public XmlDataObjectViewColumn(string name, string headerText, int width, DataPropertyType type) {
            this.name = name;
            this.headerText = headerText;
            this.width = width;
            this.type = type;
        }

        /// <summary>
        /// Short form for a column with no header text, marked Hidden.
        /// </summary>
        public XmlDataObjectViewColumn(string name, int width) {
            this.name = name;
            this.headerText = "";
            this.width = width;
            this.type = DataPropertyType.Hidden;
        }

        public string Name {
            get {
                return name;
            }
        }

        public string HeaderText {
            get {
                return headerText;
            }
        }

        public int Width {
            get {
                return width;
            }
        }

        public DataPropertyType Type {
            get {
                return type;
            }
        }

        public Type ClsType {
            get {
                // Text maps to String, YesNo to Boolean, Numeric to Decimal, DateTime to DateTime
                // and Image to System.Drawing.Image. Hidden and any other kind fall through to
                // Object.
                switch (type) {
                    case DataPropertyType.Text:
                        return typeof(System.String);

                    case DataPropertyType.YesNo:
                        return typeof(System.Boolean);

                    case DataPropertyType.Numeric:
                        return typeof(System.Decimal);

                    case DataPropertyType.DateTime:
                        return typeof(System.DateTime);

                    case DataPropertyType.Image:
                        return typeof(System.Drawing.Image);

                    default:
                        return typeof(System.Object);
                }
            }
        }
    }
}
