using System;
using System.Xml;

namespace NETCommon.DataAccessLayer
{
    /// <summary>
    /// Holds at most one property per name. Adding a name that already exists overwrites the stored
    /// type and value instead of adding a duplicate entry.
    /// </summary>
    public class DataPropertyCollection : XmlDataObjectCollection<DataProperty>
    {
        #region DataPropertyCollection Overrides

        public override void ReadFromXml( XmlElement el )
        {
            // Clears the collection, then keeps only child elements named DataProperty; any other
            // nodes are skipped.
            Clear();

            foreach( XmlNode n in el.ChildNodes )
                if( n.Name == "DataProperty" && n.NodeType == XmlNodeType.Element )
                {
                    DataProperty prop = new DataProperty();
                    prop.ReadFromXml( n as XmlElement );
                    Add( prop );
                }
        }

        public override void WriteToXml( XmlWriter writer, bool writeElement )
        {
            using( ElementRW el = new ElementRW( writer, writeElement ? "DataProperties" : "" ) )
            {
                foreach( DataProperty dp in this )
                    dp.WriteToXml( writer, true );
            }
        }

        #endregion

        #region DataPropertyCollection Public Methods

        public virtual bool Contains( string name ) { return this[ name ] != null; }

        public override void Add( DataProperty item )
        {
            if( item == null ) throw new ArgumentNullException( "item" );
            if( Contains( item.Name ) )
            {
                this[ item.Name ].Type = item.Type;
                this[ item.Name ].Value = item.Value;
            }
            else
                base.Add( item );
        }

        /// <summary>
        /// The lookup is a linear, case-sensitive search by name that returns null when nothing
        /// matches. The setter goes through Add, so it updates the type and value of the existing
        /// entry rather than replacing the object.
        /// </summary>
        public virtual DataProperty this[ string name ]
        {
            get
            {
                foreach( DataProperty p in this )
                    if( p.Name == name ) return p;
                return null;
            }
            set
            {
                Add( value );
            }
        }
        #endregion
    }
}
