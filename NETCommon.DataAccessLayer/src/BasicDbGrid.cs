/*
 * Binds a list of XmlDataObject items to a DataGridView through one private BindingSource and
 * builds the visible columns from the collection's view description. Init must run first for a
 * given collection: it creates the columns and the binding, while SetObjects only swaps the bound
 * list and keeps the existing columns. Add, RemoveCurrent, RefreshCurrentItem and SetFilter all
 * act on that BindingSource, so they need an earlier Init or SetObjects call. The selection
 * helpers read the bound item behind each row and return it as an XmlDataObject.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NETCommon.DataAccessLayer
{
    public class BasicDbGrid : DataGridView
    {
        /// <summary>
        /// Null until the first Init or SetObjects call; each later call replaces it with a new
        /// instance.
        /// </summary>
        private BindingSource src;

        /// <summary>
        /// The old BindingSource is disposed and the grid detached before the new one is attached.
        /// AutoGenerateColumns is turned off so that only the columns built by Init appear, rather
        /// than one column for each public property of the items.
        /// </summary>
        private void InitBinding<T>( XmlDataObjectCollection<T> dataObjects ) where T : XmlDataObject
        {
            if( src != null )
            {
                src.Dispose();
                src = null;
                DataSource = null;
            }

            src = new BindingSource();
            src.DataSource = dataObjects;
            AutoGenerateColumns = false;
            DataSource = src;
        }

        #region GUI Design

        public BasicDbGrid()
        {
            InitializeComponent();
        }

        #endregion

        #region DbGrid Members

        /// <summary>
        /// Each view column yields one grid column whose cell kind and alignment follow its
        /// DataPropertyType. DataPropertyName is set to the column name so that each cell reads
        /// that property of its item. After the loop, the last column is set to fill the remaining
        /// width.
        /// </summary>
        public void Init<T>( XmlDataObjectCollection<T> dataObjects ) where T : XmlDataObject
        {
            foreach( XmlDataObjectViewColumn c in dataObjects.View.GetColumns() )
            {
                DataGridViewColumn col = null;

                switch( c.Type )
                {
                case DataPropertyType.Text:

                    col = new DataGridViewTextBoxColumn();
                    col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    break;

                case DataPropertyType.Numeric:

                    col = new DataGridViewTextBoxColumn();
                    col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    break;

                case DataPropertyType.YesNo:

                    col = new DataGridViewCheckBoxColumn();
                    col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    break;

                case DataPropertyType.DateTime:

                    col = new DataGridViewTextBoxColumn();
                    col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    break;

                case DataPropertyType.Image:

                    col = new DataGridViewImageColumn();
                    col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    break;

                // Any other type gets a hidden text column, so the property stays bound without
                // being shown.
                default:

                    col = new DataGridViewTextBoxColumn();
                    col.Visible = false;
                    break;
                }

                col.ValueType = c.ClsType;
                col.HeaderText = c.HeaderText;
                col.Name = c.Name;
                col.DataPropertyName = c.Name;
                col.Width = c.Width;

                Columns.Add( col );
            }

            if( Columns.Count > 0 )
                Columns[ Columns.Count - 1 ].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            InitBinding( dataObjects );
        }

        public void SetObjects<T>( XmlDataObjectCollection<T> dataObjects ) where T : XmlDataObject
        {
            InitBinding( dataObjects );
        }

        /// <summary>
        /// The array's items are added to a new XmlDataObjects list, so later changes to the array
        /// itself do not reach the grid.
        /// </summary>
        public void SetObjects<T>( T[] dataObjects ) where T : XmlDataObject
        {
            XmlDataObjects<T> dOs = new XmlDataObjects<T>();
            dOs.AddRange( dataObjects );
            InitBinding( dOs );
        }

        /// <summary>
        /// Appends the item to the BindingSource so its row shows at once. When select is set,
        /// MultiSelect is switched off while Position moves to the new item, and the finally block
        /// restores it even if that step throws.
        /// </summary>
        public void Add<T>( T dataObject, bool select ) where T : XmlDataObject
        {
            src.Add( dataObject );

            if( select )
            {
                bool ms = MultiSelect;
                try
                {
                    MultiSelect = false;
                    src.Position = src.IndexOf( dataObject );
                }
                finally
                {
                    MultiSelect = ms;
                }
            }
        }

        public void Add<T>( T dataObject ) where T : XmlDataObject
        {
            Add( dataObject, false );
        }

        /// <summary>
        /// With full-row selection, the first selected row stands for the selection. Returns null
        /// when nothing is selected or the bound item is not an XmlDataObject.
        /// </summary>
        public XmlDataObject GetSelectedObject()
        {
            if( SelectedRows.Count == 0 ) return null;
            return SelectedRows[ 0 ].DataBoundItem as XmlDataObject;
        }

        /// <summary>
        /// Holds one entry per selected row, in SelectedRows order. A row whose item is not an
        /// XmlDataObject yields a null entry.
        /// </summary>
        public XmlDataObject[] GetSelectedObjects()
        {
            List<XmlDataObject> objects = new List<XmlDataObject>();
            foreach( DataGridViewRow r in SelectedRows ) objects.Add( r.DataBoundItem as XmlDataObject );
            return objects.ToArray();
        }

        /// <summary>
        /// An out-of-range index, such as -1 or Rows.Count, gives null instead of an exception.
        /// </summary>
        public XmlDataObject GetObjectAtIndex( int index )
        {
            if( index < 0 || index >= Rows.Count ) return null;
            return Rows[ index ].DataBoundItem as XmlDataObject;
        }

        /// <summary>
        /// Puts dataObject at the current position and resets that item so its row redraws. With no
        /// current item, IndexOf returns -1 and the indexer throws. That exception, and any other
        /// one, is discarded, so the call returns quietly.
        /// </summary>
        public void RefreshCurrentItem( XmlDataObject dataObject )
        {
            try
            {
                int index = src.IndexOf( src.Current );

                src[ index ] = dataObject;
                src.ResetItem( index );
                src.ResetCurrentItem();
            }
            catch
            {
            }
        }

        public void RemoveCurrent() =>
            src.RemoveCurrent();

        public int GetSelectedCount() => SelectedRows.Count;

        /// <summary>
        /// Null or empty removes the filter; any other string is handed to BindingSource.Filter
        /// unchanged.
        /// </summary>
        public void SetFilter( string filter )
        {
            if( !String.IsNullOrEmpty( filter ) ) src.Filter = filter;
            else src.RemoveFilter();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Null before the first binding.
        /// </summary>
        public BindingSource BindingSource
        {
            get { return src; }

        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ( (System.ComponentModel.ISupportInitialize)( this )).BeginInit();
            this.SuspendLayout();
            // 
            // DataGrid
            // 
            this.RowHeadersVisible = false;
            this.AllowUserToResizeRows = false;
            this.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            ( (System.ComponentModel.ISupportInitialize)( this )).EndInit();
            this.ResumeLayout( false );

        }
        #endregion
    }
}
