namespace NETCommon.DataAccessLayer
{
    partial class DbGrid
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tsGrid = new System.Windows.Forms.ToolStrip();
            this.cmbFields = new System.Windows.Forms.ToolStripComboBox();
            this.txtField = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnRefresh = new System.Windows.Forms.ToolStripButton();
            this.grid = new NETCommon.DataAccessLayer.BasicDbGrid();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tsGrid.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.grid ) ).BeginInit();
            this.SuspendLayout();
            // 
            // tsGrid
            // 
            this.tsGrid.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsGrid.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.cmbFields,
            this.txtField,
            this.toolStripSeparator1,
            this.btnRefresh} );
            this.tsGrid.Location = new System.Drawing.Point( 0, 0 );
            this.tsGrid.Name = "tsGrid";
            this.tsGrid.Size = new System.Drawing.Size( 512, 25 );
            this.tsGrid.TabIndex = 3;
            this.tsGrid.Text = "toolStrip1";
            // 
            // cmbFields
            // 
            this.cmbFields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFields.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cmbFields.Name = "cmbFields";
            this.cmbFields.Size = new System.Drawing.Size( 150, 25 );
            // 
            // txtField
            // 
            this.txtField.Name = "txtField";
            this.txtField.Size = new System.Drawing.Size( 150, 25 );
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size( 6, 25 );
            // 
            // btnRefresh
            // 
            this.btnRefresh.Image = global::NETCommon.DataAccessLayer.Properties.Resources.refresh;
            this.btnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size( 66, 22 );
            this.btnRefresh.Text = "Refresh";
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeRows = false;
            this.grid.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Location = new System.Drawing.Point( 3, 28 );
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.RowHeadersVisible = false;
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid.Size = new System.Drawing.Size( 506, 119 );
            this.grid.TabIndex = 0;
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size( 71, 22 );
            this.toolStripLabel1.Text = "Search field:";
            // 
            // DbGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.tsGrid );
            this.Controls.Add( this.grid );
            this.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.Name = "DbGrid";
            this.Size = new System.Drawing.Size( 512, 150 );
            this.tsGrid.ResumeLayout( false );
            this.tsGrid.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.grid ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private BasicDbGrid grid;
        private System.Windows.Forms.ToolStrip tsGrid;
        private System.Windows.Forms.ToolStripComboBox cmbFields;
        private System.Windows.Forms.ToolStripTextBox txtField;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnRefresh;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
    }
}
