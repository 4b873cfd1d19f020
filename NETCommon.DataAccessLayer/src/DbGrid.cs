/*
 * Wraps a BasicDbGrid with a toolbar that filters rows by one chosen column, plus a refresh
 * button, and turns grid events into create, edit, delete and refresh steps. Derived controls
 * override OnNewObject, OnEditObject, OnDeleteObject and OnRefreshList to do the real work. The
 * public NewObject, EditObject and DeleteObject methods update the grid only after those hooks
 * report success. The search field list is kept in step with the grid's columns through the
 * ColumnAdded and ColumnRemoved handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NETCommon.DataAccessLayer
{
    public partial class DbGrid : UserControl
    {
        /// <summary>
        /// When true, a double-click calls EditObject; when false, it raises RowDoubleClick
        /// instead.
        /// </summary>
        private bool editOnDoubleClick = true;

        #region GUI Design

        public DbGrid()
        {
            InitializeComponent();

            // The combo box holds the column objects themselves and shows each one's HeaderText.
            cmbFields.ComboBox.DisplayMember = "HeaderText";
            // Picking a field clears the search text, which removes any filter through the
            // TextChanged handler, and enables the text box only while a field is selected.
            cmbFields.SelectedIndexChanged += delegate( object sender, EventArgs e )
            {
                txtField.Text = "";
                txtField.Enabled = cmbFields.SelectedItem != null;
                if( txtField.Enabled ) txtField.Focus();
            };

            // Set before the TextChanged handler is attached, so setting up the initial state
            // triggers no filter call.
            txtField.Enabled = false;
            cmbFields.SelectedIndex = -1;

            // For a non-string column, a leading "<", ">" or "=" is passed on as the operator:
            // with field Amount, ">5" gives "Amount>5", while ">" alone removes the filter.
            // Anything else becomes an equality test, so "Smith" on field Name gives "Name=Smith".
            // With no field chosen or empty text, the filter is removed.
            txtField.TextChanged += delegate( object sender, EventArgs e )
            {
                DataGridViewColumn col = cmbFields.SelectedItem as DataGridViewColumn;
                if( col == null )
                {
                    SetFilter( null );
                    return;
                }

                string text = txtField.Text;
                if( String.IsNullOrEmpty( text ) )
                {
                    SetFilter( null );
                    return;
                }

                string field = col.DataPropertyName;
                if( col.ValueType != typeof( string ) && text.IndexOfAny( new char[] { '<', '>', '=' } ) == 0 )
                {
                    if( text.Length > 1 ) SetFilter( field + text );
                    else SetFilter( null );
                    return;
                }

                SetFilter( field + "=" + text );
            };

            grid.SelectionChanged += delegate( object sender, EventArgs e )
            {
                OnSelectionChanged( new EventArgs() );
            };

            grid.CellDoubleClick += delegate( object sender, DataGridViewCellEventArgs e )
            {
                // Header cells report an index of -1, so double-clicks on them are ignored.
                if( e.RowIndex >= 0 && e.ColumnIndex >= 0 )
                {
                    if( editOnDoubleClick ) EditObject();
                    else OnRowDoubleClick( new EventArgs() );
                }
            };

            grid.ColumnAdded += delegate( object sender, DataGridViewColumnEventArgs e )
            {
                // Columns typed as object or Image are left out of the search field list.
                if( e.Column.ValueType == typeof( object ) ) return;
                if( e.Column.ValueType == typeof( Image ) ) return;
                cmbFields.Items.Add( e.Column );
            };

            grid.ColumnRemoved += delegate( object sender, DataGridViewColumnEventArgs e )
            {
                cmbFields.Items.Remove( e.Column );
            };

            // The field selection is reset after reloading, which also clears the search text and
            // the filter.
            btnRefresh.Click += delegate( object sender, EventArgs e )
            {
                RefreshList();
                cmbFields.SelectedIndex = -1;
            };
        }

        #endregion

        #region DbGrid Members

        public virtual void Init<T>( XmlDataObjects<T> dataObjects ) where T : XmlDataObject
        {
            grid.Init( dataObjects );
        }

        public virtual void SetObjects<T>( T[] objects ) where T : XmlDataObject
        {
            grid.SetObjects( objects );
        }

        public virtual void SetObjects<T>( XmlDataObjects<T> dataObjects ) where T : XmlDataObject
        {
            // The cast picks the grid's collection overload, so the list is bound directly rather
            // than rebuilt from an array.
            grid.SetObjects<T>( (XmlDataObjectCollection<T>)dataObjects );
        }

        public virtual void RefreshList()
        {
            OnRefreshList();
        }

        /// <summary>
        /// Returning null means nothing was created, and the grid is left unchanged.
        /// </summary>
        protected virtual XmlDataObject OnNewObject()
        {
            return null;
        }

        /// <summary>
        /// The override may replace dataObject through ref; a non-null object is written back into
        /// the current row.
        /// </summary>
        protected virtual bool OnEditObject( ref XmlDataObject dataObject )
        {
            return false;
        }

        protected virtual bool OnDeleteObject( XmlDataObject dataObject )
        {
            return false;
        }

        protected virtual void OnRefreshList()
        {
        }

        public void Add( XmlDataObject dataObject, bool select )
        {
            grid.Add( dataObject, select );
        }

        /// <summary>
        /// A created object is appended to the grid and selected.
        /// </summary>
        public XmlDataObject NewObject()
        {
            XmlDataObject dataObject = OnNewObject();
            if( dataObject != null ) Add( dataObject, true );
            return dataObject;
        }

        /// <summary>
        /// Returns false when nothing is selected. Otherwise the row is refreshed whenever the hook
        /// leaves a non-null object, even if the hook returns false, and the hook's result is
        /// returned.
        /// </summary>
        public bool EditObject()
        {
            XmlDataObject dataObject = grid.GetSelectedObject();
            if( dataObject == null ) return false;

            bool result = OnEditObject( ref dataObject );
            if( dataObject != null ) grid.RefreshCurrentItem( dataObject );
            return result;
        }

        /// <summary>
        /// The current row is removed only when OnDeleteObject returns true.
        /// </summary>
        public bool DeleteObject()
        {
            XmlDataObject dataObject = grid.GetSelectedObject();
            if( dataObject == null ) return false;
            if( !OnDeleteObject( dataObject ) ) return false;

            grid.RemoveCurrent();
            return true;
        }

        public XmlDataObject GetSelectedObject()
        {
            return grid.GetSelectedObject();
        }

        public XmlDataObject[] GetSelectedObjects()
        {
            return grid.GetSelectedObjects();
        }

        public int GetSelectedCount()
        {
            return grid.GetSelectedCount();
        }

        public void SetFilter( string filter )
        {
            grid.SetFilter( filter );
        }

        #endregion

        #region Events

        public event EventHandler SelectionChanged;

        /// <summary>
        /// The handler is copied to a local first, and any exception thrown by a subscriber is
        /// discarded.
        /// </summary>
        protected virtual void OnSelectionChanged( EventArgs e )
        {
            try
            {
                EventHandler handler = SelectionChanged;
                if( handler != null ) handler( this, e );
            }
            catch
            {
            }
        }

        public event EventHandler RowDoubleClick;

        protected virtual void OnRowDoubleClick( EventArgs e )
        {
            try
            {
                if( RowDoubleClick != null ) RowDoubleClick( this, e );
            }
            catch
            {
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Hidden from the property grid and not serialized by the designer; it reads and writes
        /// the inner grid's MultiSelect.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public bool Multiselect
        {
            get { return grid.MultiSelect; }
            set { grid.MultiSelect = value; }
        }

        public bool EditOnDoubleClick
        {
            get { return editOnDoubleClick; }
            set { editOnDoubleClick = value; }
        }

        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public ContextMenuStrip GridContextMenuStrip
        {
            get { return grid.ContextMenuStrip; }
            set { grid.ContextMenuStrip = value; }
        }

        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public BasicDbGrid Grid
        {
            get { return grid; }
        }

        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public ToolStrip ToolStrip
        {
            get { return tsGrid; }
        }

        #endregion
    }
}
