/*
 * Holds a named value with a declared DataPropertyType that reads and writes itself as XML and can
 * be bound as a grid row. The type decides which typed accessor and which ElementRW method handle
 * the Value entry, and ClsType maps it to a .NET type. Equality and hashing use the name only, so
 * two properties with the same name count as equal whatever their values.
 */
using System;
using System.Xml;
using System.Globalization;

namespace NETCommon.DataAccessLayer
{
    public class DataProperty : XmlDataObject
    {
        private string name = "";
        private DataPropertyType type = DataPropertyType.Text;
        private object value = null;

        #region IDataItem Members

        /// <summary>
        /// Name and Type are read first because Type picks how Value is parsed. A missing Value
        /// entry, or a type other than the four handled ones, leaves Value null.
        /// </summary>
        public override void ReadFromXml( XmlElement el )
        {
            ElementRW dataPropEl = new ElementRW( el );

            this.name = dataPropEl.GetString( "Name" );
            this.type = (DataPropertyType)dataPropEl.GetInt32( "Type" );
            if( dataPropEl.HasValue( "Value" ) )
            {
                switch( type )
                {
                case DataPropertyType.Text: StringValue = dataPropEl.GetString( "Value" ); break;
                case DataPropertyType.Numeric: DecimalValue = dataPropEl.GetDecimal( "Value" ); break;
                case DataPropertyType.DateTime: DateTimeValue = dataPropEl.GetDateTime( "Value" ); break;
                case DataPropertyType.YesNo: BoolValue = dataPropEl.GetBool( "Value" ); break;
                default: Value = null; break;
                }
            }
            else
            {
                Value = null;
            }
        }

        /// <summary>
        /// Value is written only when present and when the type is one of the four handled ones, so
        /// a null value is read back as absent. When writeElement is false, an empty element name
        /// is passed to ElementRW.
        /// </summary>
        public override void WriteToXml( XmlWriter writer, bool writeElement )
        {
            using( ElementRW el = new ElementRW( writer, writeElement ? "DataProperty" : "" ) )
            {
                el.WriteString( "Name", this.name );
                el.WriteInt32( "Type", (int)this.type );
                if( HasValue )
                {
                    switch( type )
                    {
                    case DataPropertyType.Text:
                        el.WriteString( "Value", StringValue );
                        break;
                    case DataPropertyType.Numeric:
                        el.WriteDecimal( "Value", DecimalValue );
                        break;
                    case DataPropertyType.DateTime:
                        el.WriteDateTime( "Value", DateTimeValue );
                        break;
                    case DataPropertyType.YesNo:
                        el.WriteBool( "Value", BoolValue );
                        break;
                    }
                }
            }
        }

        #endregion

        #region Public Properties

        public string Name { get { return this.name; } }
        /// <summary>
        /// The setter is internal; DataPropertyCollection.Add uses it when a name is added again.
        /// </summary>
        public DataPropertyType Type { get { return this.type; } internal set { this.type = value; } }

        public object Value { get { return this.value; } set { this.value = value; } }
        public bool HasValue { get { return this.value != null; } }
        /// <summary>
        /// Throws InvalidOperationException for any type other than Text, Numeric, DateTime and
        /// YesNo, for example Image.
        /// </summary>
        public System.Type ClsType
        {
            get
            {
                switch( this.type )
                {
                case DataPropertyType.Text: return typeof( String );
                case DataPropertyType.Numeric: return typeof( Decimal );
                case DataPropertyType.DateTime: return typeof( DateTime );
                case DataPropertyType.YesNo: return typeof( Boolean );
                default: throw new InvalidOperationException( "Unknown data type" );
                }
            }
        }

        /// <summary>
        /// The typed setters change only the value, never Type. The getters cast the stored object:
        /// StringValue gives null when no value is held, while the other three throw when the value
        /// is null or of another type.
        /// </summary>
        public string StringValue { get { return (string)this.value; } set { this.Value = value; } }
        public decimal DecimalValue { get { return (decimal)this.value; } set { this.Value = value; } }
        public DateTime DateTimeValue { get { return (DateTime)this.value; } set { this.Value = value; } }
        public bool BoolValue { get { return (bool)this.value; } set { this.Value = value; } }

        #endregion

        #region Constructor

        /// <summary>
        /// Uses the Text type with an empty string, so HasValue is true.
        /// </summary>
        public DataProperty()
            : this( "", DataPropertyType.Text, "" )
        {
        }

        internal DataProperty( string name, DataPropertyType type, object value )
        {
            this.name = name;
            this.type = type;
            this.value = value;
        }

        public DataProperty( string name, string value )
            : this( name, DataPropertyType.Text, value )
        {
        }

        public DataProperty( string name, decimal value )
            : this( name, DataPropertyType.Numeric, value )
        {
        }

        public DataProperty( string name, DateTime value )
            : this( name, DataPropertyType.DateTime, value )
        {
        }

        public DataProperty( string name, bool value )
            : this( name, DataPropertyType.YesNo, value )
        {
        }

        /// <summary>
        /// No value is set, so HasValue is false until one is assigned.
        /// </summary>
        public DataProperty( string name, DataPropertyType type )
            : this( name, type, null )
        {
        }

        #endregion

        #region DataProperty Overrides

        /// <summary>
        /// Compares names only, case-sensitively; type and value are ignored.
        /// </summary>
        public override bool Equals( object obj )
        {
            DataProperty p = obj as DataProperty;
            return p != null && p.name == name;
        }

        public override int GetHashCode()
        {
            return name.GetHashCode();
        }

        /// <summary>
        /// A null value gives an empty string. Numbers use two decimals with group separators, so
        /// 1234.5 becomes "1,234.50". Dates use a fixed invariant pattern.
        /// </summary>
        public override string ToString()
        {
            if( !HasValue ) return "";
            switch( Type )
            {
            case DataPropertyType.DateTime: return DateTimeValue.ToString( "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture );
            case DataPropertyType.Numeric: return DecimalValue.ToString( "N2", CultureInfo.InvariantCulture );
            case DataPropertyType.YesNo: return BoolValue.ToString();
            case DataPropertyType.Text: return StringValue;
            default: return "";
            }
        }

        #endregion
    }
}
