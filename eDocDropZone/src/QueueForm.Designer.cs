namespace eDocDropZone
{
    partial class QueueForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QueueForm));
            this.gridFiles = new NETCommon.DataAccessLayer.BasicDbGrid();
            this.colPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ctxGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRemoveAll = new System.Windows.Forms.ToolStripMenuItem();
            this.aToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.mnuRename = new System.Windows.Forms.ToolStripMenuItem();
            this.aToolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.aToolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuView = new System.Windows.Forms.ToolStripMenuItem();
            this.aToolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuProcessQueue = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.labelNrFiles = new System.Windows.Forms.ToolStripStatusLabel();
            this.labelNrFilesLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnInsert = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnMoveDown = new System.Windows.Forms.ToolStripButton();
            this.btnMoveUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnView = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnProcess = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridFiles)).BeginInit();
            this.ctxGrid.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridFiles
            // 
            this.gridFiles.AllowDrop = true;
            this.gridFiles.AllowUserToAddRows = false;
            this.gridFiles.AllowUserToDeleteRows = false;
            this.gridFiles.AllowUserToResizeRows = false;
            resources.ApplyResources(this.gridFiles, "gridFiles");
            this.gridFiles.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridFiles.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridFiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPath});
            this.gridFiles.ContextMenuStrip = this.ctxGrid;
            this.gridFiles.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.gridFiles.GridColor = System.Drawing.SystemColors.Control;
            this.gridFiles.Name = "gridFiles";
            this.gridFiles.RowHeadersVisible = false;
            this.gridFiles.RowTemplate.Height = 24;
            this.gridFiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridFiles.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.gridFiles_CellBeginEdit);
            this.gridFiles.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridFiles_CellDoubleClick);
            this.gridFiles.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridFiles_CellEndEdit);
            this.gridFiles.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.gridFiles_EditingControlShowing);
            this.gridFiles.SelectionChanged += new System.EventHandler(this.gridFiles_SelectionChanged);
            this.gridFiles.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridFiles_DragDrop);
            this.gridFiles.DragEnter += new System.Windows.Forms.DragEventHandler(this.gridFiles_DragEnter);
            this.gridFiles.DragOver += new System.Windows.Forms.DragEventHandler(this.gridFiles_DragOver);
            // 
            // colPath
            // 
            this.colPath.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colPath, "colPath");
            this.colPath.Name = "colPath";
            this.colPath.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ctxGrid
            // 
            this.ctxGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuInsert,
            this.mnuRemove,
            this.mnuRemoveAll,
            this.aToolStripMenuItem,
            this.mnuRename,
            this.aToolStripMenuItem3,
            this.mnuMoveUp,
            this.mnuMoveDown,
            this.aToolStripMenuItem1,
            this.mnuView,
            this.aToolStripMenuItem2,
            this.mnuProcessQueue});
            this.ctxGrid.Name = "ctxGrid";
            resources.ApplyResources(this.ctxGrid, "ctxGrid");
            // 
            // mnuInsert
            // 
            this.mnuInsert.Image = global::eDocDropZone.Properties.Resources.document_add;
            this.mnuInsert.Name = "mnuInsert";
            resources.ApplyResources(this.mnuInsert, "mnuInsert");
            // 
            // mnuRemove
            // 
            this.mnuRemove.Image = global::eDocDropZone.Properties.Resources.document_delete;
            this.mnuRemove.Name = "mnuRemove";
            resources.ApplyResources(this.mnuRemove, "mnuRemove");
            // 
            // mnuRemoveAll
            // 
            this.mnuRemoveAll.Name = "mnuRemoveAll";
            resources.ApplyResources(this.mnuRemoveAll, "mnuRemoveAll");
            this.mnuRemoveAll.Click += new System.EventHandler(this.mnuRemoveAll_Click);
            // 
            // aToolStripMenuItem
            // 
            this.aToolStripMenuItem.Name = "aToolStripMenuItem";
            resources.ApplyResources(this.aToolStripMenuItem, "aToolStripMenuItem");
            // 
            // mnuRename
            // 
            this.mnuRename.Name = "mnuRename";
            resources.ApplyResources(this.mnuRename, "mnuRename");
            this.mnuRename.Click += new System.EventHandler(this.mnuRename_Click);
            // 
            // aToolStripMenuItem3
            // 
            this.aToolStripMenuItem3.Name = "aToolStripMenuItem3";
            resources.ApplyResources(this.aToolStripMenuItem3, "aToolStripMenuItem3");
            // 
            // mnuMoveUp
            // 
            this.mnuMoveUp.Image = global::eDocDropZone.Properties.Resources.arrow_up_green;
            this.mnuMoveUp.Name = "mnuMoveUp";
            resources.ApplyResources(this.mnuMoveUp, "mnuMoveUp");
            // 
            // mnuMoveDown
            // 
            this.mnuMoveDown.Image = global::eDocDropZone.Properties.Resources.arrow_down_green;
            this.mnuMoveDown.Name = "mnuMoveDown";
            resources.ApplyResources(this.mnuMoveDown, "mnuMoveDown");
            // 
            // aToolStripMenuItem1
            // 
            this.aToolStripMenuItem1.Name = "aToolStripMenuItem1";
            resources.ApplyResources(this.aToolStripMenuItem1, "aToolStripMenuItem1");
            // 
            // mnuView
            // 
            this.mnuView.Image = global::eDocDropZone.Properties.Resources.view;
            this.mnuView.Name = "mnuView";
            resources.ApplyResources(this.mnuView, "mnuView");
            // 
            // aToolStripMenuItem2
            // 
            this.aToolStripMenuItem2.Name = "aToolStripMenuItem2";
            resources.ApplyResources(this.aToolStripMenuItem2, "aToolStripMenuItem2");
            // 
            // mnuProcessQueue
            // 
            this.mnuProcessQueue.Image = global::eDocDropZone.Properties.Resources.document_process;
            this.mnuProcessQueue.Name = "mnuProcessQueue";
            resources.ApplyResources(this.mnuProcessQueue, "mnuProcessQueue");
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelNrFiles,
            this.labelNrFilesLabel});
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            // 
            // labelNrFiles
            // 
            this.labelNrFiles.Name = "labelNrFiles";
            resources.ApplyResources(this.labelNrFiles, "labelNrFiles");
            // 
            // labelNrFilesLabel
            // 
            this.labelNrFilesLabel.Name = "labelNrFilesLabel";
            resources.ApplyResources(this.labelNrFilesLabel, "labelNrFilesLabel");
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnInsert,
            this.btnDelete,
            this.toolStripSeparator2,
            this.btnMoveDown,
            this.btnMoveUp,
            this.toolStripSeparator3,
            this.btnView,
            this.toolStripSeparator1,
            this.btnProcess});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // btnInsert
            // 
            this.btnInsert.Image = global::eDocDropZone.Properties.Resources.document_add;
            resources.ApplyResources(this.btnInsert, "btnInsert");
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = global::eDocDropZone.Properties.Resources.document_delete;
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Image = global::eDocDropZone.Properties.Resources.arrow_down_green;
            resources.ApplyResources(this.btnMoveDown, "btnMoveDown");
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Image = global::eDocDropZone.Properties.Resources.arrow_up_green;
            resources.ApplyResources(this.btnMoveUp, "btnMoveUp");
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // btnView
            // 
            this.btnView.Image = global::eDocDropZone.Properties.Resources.view;
            resources.ApplyResources(this.btnView, "btnView");
            this.btnView.Name = "btnView";
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // btnProcess
            // 
            this.btnProcess.Image = global::eDocDropZone.Properties.Resources.document_process;
            resources.ApplyResources(this.btnProcess, "btnProcess");
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
            // 
            // QueueForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.gridFiles);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QueueForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.QueueForm_FormClosing);
            this.Load += new System.EventHandler(this.QueueForm_Load);
            this.VisibleChanged += new System.EventHandler(this.QueueForm_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.gridFiles)).EndInit();
            this.ctxGrid.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private NETCommon.DataAccessLayer.BasicDbGrid gridFiles;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel labelNrFilesLabel;
        private System.Windows.Forms.ToolStripStatusLabel labelNrFiles;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton btnInsert;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnProcess;
        private System.Windows.Forms.ToolStripButton btnMoveDown;
        private System.Windows.Forms.ToolStripButton btnMoveUp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btnView;
        private System.Windows.Forms.ContextMenuStrip ctxGrid;
        private System.Windows.Forms.ToolStripMenuItem mnuInsert;
        private System.Windows.Forms.ToolStripMenuItem mnuRemove;
        private System.Windows.Forms.ToolStripMenuItem mnuRemoveAll;
        private System.Windows.Forms.ToolStripSeparator aToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuMoveUp;
        private System.Windows.Forms.ToolStripMenuItem mnuMoveDown;
        private System.Windows.Forms.ToolStripSeparator aToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnuView;
        private System.Windows.Forms.ToolStripSeparator aToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mnuProcessQueue;
        private System.Windows.Forms.ToolStripMenuItem mnuRename;
        private System.Windows.Forms.ToolStripSeparator aToolStripMenuItem3;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPath;
    }
}
