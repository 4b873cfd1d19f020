namespace eDocDropZone {
    partial class FConfig {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The tooltip and the three variable menus are created with this container, so they are
        /// disposed here. Controls on the form are disposed by the base call.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The code behind addresses tab pages by position 1 and 2 when it inserts or removes
        /// pages, so changing the order of the tabConfig.Controls.Add calls changes which pages are
        /// shown or hidden. The constructor must call this before it reads any control.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FConfig));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblEdocPrinters = new System.Windows.Forms.Label();
            this.cbEDocPrinters = new System.Windows.Forms.ComboBox();
            this.bCancel = new System.Windows.Forms.Button();
            this.bOk = new System.Windows.Forms.Button();
            this.lblCurrentChain = new System.Windows.Forms.Label();
            this.cbChains = new System.Windows.Forms.ComboBox();
            this.tabConfig = new System.Windows.Forms.TabControl();
            this.tabPrinters = new System.Windows.Forms.TabPage();
            this.chkEnablePlugins = new System.Windows.Forms.CheckBox();
            this.btnRefreshPlugins = new System.Windows.Forms.Button();
            this.cbAskChain = new System.Windows.Forms.CheckBox();
            this.lblLine1 = new System.Windows.Forms.Label();
            this.lblLine = new System.Windows.Forms.Label();
            this.bPluginConfigure = new System.Windows.Forms.Button();
            this.bPluginMoveDown = new System.Windows.Forms.Button();
            this.bPluginMoveUp = new System.Windows.Forms.Button();
            this.bPluginRemove = new System.Windows.Forms.Button();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.bRenameChain = new System.Windows.Forms.Button();
            this.lblDescription = new System.Windows.Forms.Label();
            this.bChainDelete = new System.Windows.Forms.Button();
            this.tbName = new System.Windows.Forms.TextBox();
            this.bChainCopy = new System.Windows.Forms.Button();
            this.lblChainName = new System.Windows.Forms.Label();
            this.bPluginAdd = new System.Windows.Forms.Button();
            this.bChainNew = new System.Windows.Forms.Button();
            this.dgvAvailablePlugins = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvChainPlugins = new System.Windows.Forms.DataGridView();
            this.colPluginName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPluginDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblAvailablePlugins = new System.Windows.Forms.Label();
            this.lblChainPlugins = new System.Windows.Forms.Label();
            this.tabPagePrinterSettings = new System.Windows.Forms.TabPage();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnRename = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.cmbEsfx = new System.Windows.Forms.ComboBox();
            this.lblPrinterSettings = new System.Windows.Forms.Label();
            this.tabPageAction = new System.Windows.Forms.TabPage();
            this.btnSelectVariablesForCommandline = new System.Windows.Forms.Button();
            this.cmsVariablesForCommandline = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.nAMEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fOLDERToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pATHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pRINTERToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnBrowseProcess = new System.Windows.Forms.Button();
            this.txtCommandline = new System.Windows.Forms.TextBox();
            this.txtProcess = new System.Windows.Forms.TextBox();
            this.cmbActionType = new System.Windows.Forms.ComboBox();
            this.lblCommandLine = new System.Windows.Forms.Label();
            this.lblProcess = new System.Windows.Forms.Label();
            this.lblActionType = new System.Windows.Forms.Label();
            this.chkEnableAction = new System.Windows.Forms.CheckBox();
            this.tabPageSaveFile = new System.Windows.Forms.TabPage();
            this.lblLine2 = new System.Windows.Forms.Label();
            this.cmbIfDestExistsAction = new System.Windows.Forms.ComboBox();
            this.lblIfDestExists = new System.Windows.Forms.Label();
            this.nudCounterStart = new System.Windows.Forms.NumericUpDown();
            this.lblCounterStart = new System.Windows.Forms.Label();
            this.btnSelectVariablesFilename = new System.Windows.Forms.Button();
            this.txtFilename = new System.Windows.Forms.TextBox();
            this.lblFilename = new System.Windows.Forms.Label();
            this.btnSelectVariablesDestinationFolder = new System.Windows.Forms.Button();
            this.btnBrowseDestinationFolder = new System.Windows.Forms.Button();
            this.txtDestinationFolder = new System.Windows.Forms.TextBox();
            this.lblDestinationFolder = new System.Windows.Forms.Label();
            this.grpSavingMode = new System.Windows.Forms.GroupBox();
            this.chkRememberSelectedFolder = new System.Windows.Forms.CheckBox();
            this.rdbDontUseDialog = new System.Windows.Forms.RadioButton();
            this.rdbUseDialog = new System.Windows.Forms.RadioButton();
            this.tabFolder = new System.Windows.Forms.TabPage();
            this.tbChain = new System.Windows.Forms.Label();
            this.tbPrinter = new System.Windows.Forms.Label();
            this.lblArchiveFolder = new System.Windows.Forms.Label();
            this.lblChain = new System.Windows.Forms.Label();
            this.bOutputPath = new System.Windows.Forms.Button();
            this.lblPrinter = new System.Windows.Forms.Label();
            this.gbAction = new System.Windows.Forms.GroupBox();
            this.chkEnableConfirmationAfterProcessing = new System.Windows.Forms.CheckBox();
            this.rbActionKeep = new System.Windows.Forms.RadioButton();
            this.rbActionMove = new System.Windows.Forms.RadioButton();
            this.rbActionDelete = new System.Windows.Forms.RadioButton();
            this.tbArchiveFolder = new System.Windows.Forms.TextBox();
            this.grpMonitoredFolder = new System.Windows.Forms.GroupBox();
            this.cbMonitorizeFolder = new System.Windows.Forms.CheckBox();
            this.lbMonitorFolder = new System.Windows.Forms.Label();
            this.tbMonitorizedPath = new System.Windows.Forms.TextBox();
            this.bMonitorizedPath = new System.Windows.Forms.Button();
            this.cbAskFolder = new System.Windows.Forms.CheckBox();
            this.lblProcessingFolder = new System.Windows.Forms.Label();
            this.btIntermediateFolder = new System.Windows.Forms.Button();
            this.tbProcessingFolder = new System.Windows.Forms.TextBox();
            this.tabSettings = new System.Windows.Forms.TabPage();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.cbLang = new System.Windows.Forms.ComboBox();
            this.cbAskOptions = new System.Windows.Forms.CheckBox();
            this.cbAutostart = new System.Windows.Forms.CheckBox();
            this.bApply = new System.Windows.Forms.Button();
            this.toolTipConfig = new System.Windows.Forms.ToolTip(this.components);
            this.cmsVariablesForDestinationFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.uSERPROFILEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uSERDOCUMENTSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tEMPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dATEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tIMEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wSNAMEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nTUSERToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pRINTERToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.dOCNAMEToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsVariablesForFilename = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.dATEToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tIMEToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.wSNAMEToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.nTUSERToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pRINTERToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.dOCNAMEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cOUNTERToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uSERINPUTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bSaveESFX = new System.Windows.Forms.Button();
            this.tabConfig.SuspendLayout();
            this.tabPrinters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAvailablePlugins)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvChainPlugins)).BeginInit();
            this.tabPagePrinterSettings.SuspendLayout();
            this.tabPageAction.SuspendLayout();
            this.cmsVariablesForCommandline.SuspendLayout();
            this.tabPageSaveFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCounterStart)).BeginInit();
            this.grpSavingMode.SuspendLayout();
            this.tabFolder.SuspendLayout();
            this.gbAction.SuspendLayout();
            this.grpMonitoredFolder.SuspendLayout();
            this.tabSettings.SuspendLayout();
            this.cmsVariablesForDestinationFolder.SuspendLayout();
            this.cmsVariablesForFilename.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblEdocPrinters
            // 
            resources.ApplyResources(this.lblEdocPrinters, "lblEdocPrinters");
            this.lblEdocPrinters.Name = "lblEdocPrinters";
            // 
            // cbEDocPrinters
            // 
            resources.ApplyResources(this.cbEDocPrinters, "cbEDocPrinters");
            this.cbEDocPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEDocPrinters.FormattingEnabled = true;
            this.cbEDocPrinters.Name = "cbEDocPrinters";
            this.cbEDocPrinters.SelectedIndexChanged += new System.EventHandler(this.cbEDocPrinters_SelectedIndexChanged);
            // 
            // bCancel
            // 
            resources.ApplyResources(this.bCancel, "bCancel");
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Name = "bCancel";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // bOk
            // 
            resources.ApplyResources(this.bOk, "bOk");
            this.bOk.Name = "bOk";
            this.bOk.UseVisualStyleBackColor = true;
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            // 
            // lblCurrentChain
            // 
            resources.ApplyResources(this.lblCurrentChain, "lblCurrentChain");
            this.lblCurrentChain.Name = "lblCurrentChain";
            // 
            // cbChains
            // 
            resources.ApplyResources(this.cbChains, "cbChains");
            this.cbChains.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbChains.FormattingEnabled = true;
            this.cbChains.Name = "cbChains";
            this.cbChains.SelectedIndexChanged += new System.EventHandler(this.cbChains_SelectedIndexChanged);
            // 
            // tabConfig
            // 
            resources.ApplyResources(this.tabConfig, "tabConfig");
            this.tabConfig.Controls.Add(this.tabPrinters);
            this.tabConfig.Controls.Add(this.tabPagePrinterSettings);
            this.tabConfig.Controls.Add(this.tabPageAction);
            this.tabConfig.Controls.Add(this.tabPageSaveFile);
            this.tabConfig.Controls.Add(this.tabFolder);
            this.tabConfig.Controls.Add(this.tabSettings);
            this.tabConfig.Name = "tabConfig";
            this.tabConfig.SelectedIndex = 0;
            // 
            // tabPrinters
            // 
            this.tabPrinters.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabPrinters.Controls.Add(this.chkEnablePlugins);
            this.tabPrinters.Controls.Add(this.btnRefreshPlugins);
            this.tabPrinters.Controls.Add(this.cbAskChain);
            this.tabPrinters.Controls.Add(this.lblLine1);
            this.tabPrinters.Controls.Add(this.lblLine);
            this.tabPrinters.Controls.Add(this.bPluginConfigure);
            this.tabPrinters.Controls.Add(this.bPluginMoveDown);
            this.tabPrinters.Controls.Add(this.bPluginMoveUp);
            this.tabPrinters.Controls.Add(this.bPluginRemove);
            this.tabPrinters.Controls.Add(this.tbDescription);
            this.tabPrinters.Controls.Add(this.bRenameChain);
            this.tabPrinters.Controls.Add(this.lblDescription);
            this.tabPrinters.Controls.Add(this.bChainDelete);
            this.tabPrinters.Controls.Add(this.tbName);
            this.tabPrinters.Controls.Add(this.bChainCopy);
            this.tabPrinters.Controls.Add(this.lblChainName);
            this.tabPrinters.Controls.Add(this.bPluginAdd);
            this.tabPrinters.Controls.Add(this.bChainNew);
            this.tabPrinters.Controls.Add(this.dgvAvailablePlugins);
            this.tabPrinters.Controls.Add(this.dgvChainPlugins);
            this.tabPrinters.Controls.Add(this.cbEDocPrinters);
            this.tabPrinters.Controls.Add(this.lblEdocPrinters);
            this.tabPrinters.Controls.Add(this.cbChains);
            this.tabPrinters.Controls.Add(this.lblCurrentChain);
            this.tabPrinters.Controls.Add(this.lblAvailablePlugins);
            this.tabPrinters.Controls.Add(this.lblChainPlugins);
            resources.ApplyResources(this.tabPrinters, "tabPrinters");
            this.tabPrinters.Name = "tabPrinters";
            // 
            // chkEnablePlugins
            // 
            resources.ApplyResources(this.chkEnablePlugins, "chkEnablePlugins");
            this.chkEnablePlugins.Name = "chkEnablePlugins";
            this.chkEnablePlugins.UseVisualStyleBackColor = true;
            this.chkEnablePlugins.CheckedChanged += new System.EventHandler(this.chkEnablePlugins_CheckedChanged);
            // 
            // btnRefreshPlugins
            // 
            resources.ApplyResources(this.btnRefreshPlugins, "btnRefreshPlugins");
            this.btnRefreshPlugins.Name = "btnRefreshPlugins";
            this.toolTipConfig.SetToolTip(this.btnRefreshPlugins, resources.GetString("btnRefreshPlugins.ToolTip"));
            this.btnRefreshPlugins.UseVisualStyleBackColor = true;
            this.btnRefreshPlugins.Click += new System.EventHandler(this.btnRefreshPlugins_Click);
            // 
            // cbAskChain
            // 
            resources.ApplyResources(this.cbAskChain, "cbAskChain");
            this.cbAskChain.Name = "cbAskChain";
            this.cbAskChain.UseVisualStyleBackColor = true;
            this.cbAskChain.CheckedChanged += new System.EventHandler(this.cbAskChain_CheckedChanged);
            // 
            // lblLine1
            // 
            resources.ApplyResources(this.lblLine1, "lblLine1");
            this.lblLine1.BackColor = System.Drawing.Color.Gray;
            this.lblLine1.Name = "lblLine1";
            // 
            // lblLine
            // 
            resources.ApplyResources(this.lblLine, "lblLine");
            this.lblLine.BackColor = System.Drawing.Color.Gray;
            this.lblLine.Name = "lblLine";
            // 
            // bPluginConfigure
            // 
            resources.ApplyResources(this.bPluginConfigure, "bPluginConfigure");
            this.bPluginConfigure.Name = "bPluginConfigure";
            this.bPluginConfigure.UseVisualStyleBackColor = true;
            this.bPluginConfigure.Click += new System.EventHandler(this.bConfigurePlugin_Click);
            // 
            // bPluginMoveDown
            // 
            resources.ApplyResources(this.bPluginMoveDown, "bPluginMoveDown");
            this.bPluginMoveDown.Name = "bPluginMoveDown";
            this.bPluginMoveDown.UseVisualStyleBackColor = true;
            this.bPluginMoveDown.Click += new System.EventHandler(this.bMoveDownPlugin_Click);
            // 
            // bPluginMoveUp
            // 
            resources.ApplyResources(this.bPluginMoveUp, "bPluginMoveUp");
            this.bPluginMoveUp.Name = "bPluginMoveUp";
            this.bPluginMoveUp.UseVisualStyleBackColor = true;
            this.bPluginMoveUp.Click += new System.EventHandler(this.bMoveUpPlugin_Click);
            // 
            // bPluginRemove
            // 
            resources.ApplyResources(this.bPluginRemove, "bPluginRemove");
            this.bPluginRemove.Name = "bPluginRemove";
            this.bPluginRemove.UseVisualStyleBackColor = true;
            this.bPluginRemove.Click += new System.EventHandler(this.bRemovePlugin_Click);
            // 
            // tbDescription
            // 
            resources.ApplyResources(this.tbDescription, "tbDescription");
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.TextChanged += new System.EventHandler(this.tbDescription_TextChanged);
            // 
            // bRenameChain
            // 
            resources.ApplyResources(this.bRenameChain, "bRenameChain");
            this.bRenameChain.Name = "bRenameChain";
            this.bRenameChain.UseVisualStyleBackColor = true;
            this.bRenameChain.Click += new System.EventHandler(this.bRenameChain_Click);
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // bChainDelete
            // 
            resources.ApplyResources(this.bChainDelete, "bChainDelete");
            this.bChainDelete.Name = "bChainDelete";
            this.toolTipConfig.SetToolTip(this.bChainDelete, resources.GetString("bChainDelete.ToolTip"));
            this.bChainDelete.UseVisualStyleBackColor = true;
            this.bChainDelete.Click += new System.EventHandler(this.bChainDelete_Click);
            // 
            // tbName
            // 
            resources.ApplyResources(this.tbName, "tbName");
            this.tbName.Name = "tbName";
            this.tbName.TextChanged += new System.EventHandler(this.tbName_TextChanged);
            this.tbName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbName_KeyPress);
            // 
            // bChainCopy
            // 
            resources.ApplyResources(this.bChainCopy, "bChainCopy");
            this.bChainCopy.Name = "bChainCopy";
            this.toolTipConfig.SetToolTip(this.bChainCopy, resources.GetString("bChainCopy.ToolTip"));
            this.bChainCopy.UseVisualStyleBackColor = true;
            this.bChainCopy.Click += new System.EventHandler(this.bChainCopy_Click);
            // 
            // lblChainName
            // 
            resources.ApplyResources(this.lblChainName, "lblChainName");
            this.lblChainName.Name = "lblChainName";
            // 
            // bPluginAdd
            // 
            resources.ApplyResources(this.bPluginAdd, "bPluginAdd");
            this.bPluginAdd.Name = "bPluginAdd";
            this.bPluginAdd.UseVisualStyleBackColor = true;
            this.bPluginAdd.Click += new System.EventHandler(this.bAddPlugin_Click);
            // 
            // bChainNew
            // 
            resources.ApplyResources(this.bChainNew, "bChainNew");
            this.bChainNew.Name = "bChainNew";
            this.toolTipConfig.SetToolTip(this.bChainNew, resources.GetString("bChainNew.ToolTip"));
            this.bChainNew.UseVisualStyleBackColor = true;
            this.bChainNew.Click += new System.EventHandler(this.bChainNew_Click);
            // 
            // dgvAvailablePlugins
            // 
            this.dgvAvailablePlugins.AllowUserToAddRows = false;
            this.dgvAvailablePlugins.AllowUserToDeleteRows = false;
            this.dgvAvailablePlugins.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgvAvailablePlugins, "dgvAvailablePlugins");
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAvailablePlugins.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvAvailablePlugins.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAvailablePlugins.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumnName,
            this.dataGridViewTextBoxColumnDescription});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvAvailablePlugins.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvAvailablePlugins.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvAvailablePlugins.MultiSelect = false;
            this.dgvAvailablePlugins.Name = "dgvAvailablePlugins";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAvailablePlugins.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvAvailablePlugins.RowHeadersVisible = false;
            this.dgvAvailablePlugins.RowTemplate.Height = 24;
            this.dgvAvailablePlugins.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAvailablePlugins.ShowEditingIcon = false;
            this.dgvAvailablePlugins.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAvailablePlugins_CellClick);
            this.dgvAvailablePlugins.SelectionChanged += new System.EventHandler(this.dgvAvailablePlugins_SelectionChanged);
            this.dgvAvailablePlugins.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAvailablePlugins_CellDoubleClick);
            // 
            // dataGridViewTextBoxColumnName
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumnName, "dataGridViewTextBoxColumnName");
            this.dataGridViewTextBoxColumnName.Name = "dataGridViewTextBoxColumnName";
            // 
            // dataGridViewTextBoxColumnDescription
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumnDescription, "dataGridViewTextBoxColumnDescription");
            this.dataGridViewTextBoxColumnDescription.Name = "dataGridViewTextBoxColumnDescription";
            // 
            // dgvChainPlugins
            // 
            this.dgvChainPlugins.AllowUserToAddRows = false;
            this.dgvChainPlugins.AllowUserToDeleteRows = false;
            this.dgvChainPlugins.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgvChainPlugins, "dgvChainPlugins");
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvChainPlugins.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvChainPlugins.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvChainPlugins.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPluginName,
            this.colPluginDescription});
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvChainPlugins.DefaultCellStyle = dataGridViewCellStyle5;
            this.dgvChainPlugins.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvChainPlugins.MultiSelect = false;
            this.dgvChainPlugins.Name = "dgvChainPlugins";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvChainPlugins.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.dgvChainPlugins.RowHeadersVisible = false;
            this.dgvChainPlugins.RowTemplate.Height = 24;
            this.dgvChainPlugins.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvChainPlugins.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvChainPlugins_CellClick);
            this.dgvChainPlugins.SelectionChanged += new System.EventHandler(this.dgvChainPlugins_SelectionChanged);
            this.dgvChainPlugins.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvChainPlugins_CellDoubleClick);
            // 
            // colPluginName
            // 
            resources.ApplyResources(this.colPluginName, "colPluginName");
            this.colPluginName.Name = "colPluginName";
            // 
            // colPluginDescription
            // 
            resources.ApplyResources(this.colPluginDescription, "colPluginDescription");
            this.colPluginDescription.Name = "colPluginDescription";
            // 
            // lblAvailablePlugins
            // 
            resources.ApplyResources(this.lblAvailablePlugins, "lblAvailablePlugins");
            this.lblAvailablePlugins.Name = "lblAvailablePlugins";
            // 
            // lblChainPlugins
            // 
            resources.ApplyResources(this.lblChainPlugins, "lblChainPlugins");
            this.lblChainPlugins.Name = "lblChainPlugins";
            // 
            // tabPagePrinterSettings
            // 
            this.tabPagePrinterSettings.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabPagePrinterSettings.Controls.Add(this.btnExport);
            this.tabPagePrinterSettings.Controls.Add(this.btnDelete);
            this.tabPagePrinterSettings.Controls.Add(this.btnRename);
            this.tabPagePrinterSettings.Controls.Add(this.btnCopy);
            this.tabPagePrinterSettings.Controls.Add(this.btnImport);
            this.tabPagePrinterSettings.Controls.Add(this.cmbEsfx);
            this.tabPagePrinterSettings.Controls.Add(this.lblPrinterSettings);
            resources.ApplyResources(this.tabPagePrinterSettings, "tabPagePrinterSettings");
            this.tabPagePrinterSettings.Name = "tabPagePrinterSettings";
            // 
            // btnExport
            // 
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.Name = "btnExport";
            this.toolTipConfig.SetToolTip(this.btnExport, resources.GetString("btnExport.ToolTip"));
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.toolTipConfig.SetToolTip(this.btnDelete, resources.GetString("btnDelete.ToolTip"));
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnRename
            // 
            resources.ApplyResources(this.btnRename, "btnRename");
            this.btnRename.Name = "btnRename";
            this.toolTipConfig.SetToolTip(this.btnRename, resources.GetString("btnRename.ToolTip"));
            this.btnRename.UseVisualStyleBackColor = true;
            this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
            // 
            // btnCopy
            // 
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.Name = "btnCopy";
            this.toolTipConfig.SetToolTip(this.btnCopy, resources.GetString("btnCopy.ToolTip"));
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnImport
            // 
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Name = "btnImport";
            this.toolTipConfig.SetToolTip(this.btnImport, resources.GetString("btnImport.ToolTip"));
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // cmbEsfx
            // 
            resources.ApplyResources(this.cmbEsfx, "cmbEsfx");
            this.cmbEsfx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEsfx.FormattingEnabled = true;
            this.cmbEsfx.Name = "cmbEsfx";
            this.cmbEsfx.SelectedIndexChanged += new System.EventHandler(this.cmbEsfx_SelectedIndexChanged);
            // 
            // lblPrinterSettings
            // 
            resources.ApplyResources(this.lblPrinterSettings, "lblPrinterSettings");
            this.lblPrinterSettings.Name = "lblPrinterSettings";
            // 
            // tabPageAction
            // 
            this.tabPageAction.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabPageAction.Controls.Add(this.btnSelectVariablesForCommandline);
            this.tabPageAction.Controls.Add(this.btnBrowseProcess);
            this.tabPageAction.Controls.Add(this.txtCommandline);
            this.tabPageAction.Controls.Add(this.txtProcess);
            this.tabPageAction.Controls.Add(this.cmbActionType);
            this.tabPageAction.Controls.Add(this.lblCommandLine);
            this.tabPageAction.Controls.Add(this.lblProcess);
            this.tabPageAction.Controls.Add(this.lblActionType);
            this.tabPageAction.Controls.Add(this.chkEnableAction);
            resources.ApplyResources(this.tabPageAction, "tabPageAction");
            this.tabPageAction.Name = "tabPageAction";
            // 
            // btnSelectVariablesForCommandline
            // 
            resources.ApplyResources(this.btnSelectVariablesForCommandline, "btnSelectVariablesForCommandline");
            this.btnSelectVariablesForCommandline.ContextMenuStrip = this.cmsVariablesForCommandline;
            this.btnSelectVariablesForCommandline.Name = "btnSelectVariablesForCommandline";
            this.btnSelectVariablesForCommandline.UseVisualStyleBackColor = true;
            this.btnSelectVariablesForCommandline.Click += new System.EventHandler(this.btnSelectVariablesForCommandline_Click);
            // 
            // cmsVariablesForCommandline
            // 
            this.cmsVariablesForCommandline.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nAMEToolStripMenuItem,
            this.fOLDERToolStripMenuItem,
            this.pATHToolStripMenuItem,
            this.pRINTERToolStripMenuItem});
            this.cmsVariablesForCommandline.Name = "cmsVariablesForCommandline";
            resources.ApplyResources(this.cmsVariablesForCommandline, "cmsVariablesForCommandline");
            this.cmsVariablesForCommandline.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmsVariablesForCommandline_ItemClicked);
            // 
            // nAMEToolStripMenuItem
            // 
            this.nAMEToolStripMenuItem.Name = "nAMEToolStripMenuItem";
            resources.ApplyResources(this.nAMEToolStripMenuItem, "nAMEToolStripMenuItem");
            // 
            // fOLDERToolStripMenuItem
            // 
            this.fOLDERToolStripMenuItem.Name = "fOLDERToolStripMenuItem";
            resources.ApplyResources(this.fOLDERToolStripMenuItem, "fOLDERToolStripMenuItem");
            // 
            // pATHToolStripMenuItem
            // 
            this.pATHToolStripMenuItem.Name = "pATHToolStripMenuItem";
            resources.ApplyResources(this.pATHToolStripMenuItem, "pATHToolStripMenuItem");
            // 
            // pRINTERToolStripMenuItem
            // 
            this.pRINTERToolStripMenuItem.Name = "pRINTERToolStripMenuItem";
            resources.ApplyResources(this.pRINTERToolStripMenuItem, "pRINTERToolStripMenuItem");
            // 
            // btnBrowseProcess
            // 
            resources.ApplyResources(this.btnBrowseProcess, "btnBrowseProcess");
            this.btnBrowseProcess.Name = "btnBrowseProcess";
            this.btnBrowseProcess.UseVisualStyleBackColor = true;
            this.btnBrowseProcess.Click += new System.EventHandler(this.btnBrowseProcess_Click);
            // 
            // txtCommandline
            // 
            resources.ApplyResources(this.txtCommandline, "txtCommandline");
            this.txtCommandline.Name = "txtCommandline";
            this.txtCommandline.TextChanged += new System.EventHandler(this.txtCommandline_TextChanged);
            // 
            // txtProcess
            // 
            resources.ApplyResources(this.txtProcess, "txtProcess");
            this.txtProcess.Name = "txtProcess";
            this.txtProcess.TextChanged += new System.EventHandler(this.txtProcess_TextChanged);
            // 
            // cmbActionType
            // 
            resources.ApplyResources(this.cmbActionType, "cmbActionType");
            this.cmbActionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbActionType.FormattingEnabled = true;
            this.cmbActionType.Items.AddRange(new object[] {
            resources.GetString("cmbActionType.Items"),
            resources.GetString("cmbActionType.Items1"),
            resources.GetString("cmbActionType.Items2")});
            this.cmbActionType.Name = "cmbActionType";
            this.cmbActionType.SelectedIndexChanged += new System.EventHandler(this.cmbActionType_SelectedIndexChanged);
            // 
            // lblCommandLine
            // 
            resources.ApplyResources(this.lblCommandLine, "lblCommandLine");
            this.lblCommandLine.Name = "lblCommandLine";
            // 
            // lblProcess
            // 
            resources.ApplyResources(this.lblProcess, "lblProcess");
            this.lblProcess.Name = "lblProcess";
            // 
            // lblActionType
            // 
            resources.ApplyResources(this.lblActionType, "lblActionType");
            this.lblActionType.Name = "lblActionType";
            // 
            // chkEnableAction
            // 
            resources.ApplyResources(this.chkEnableAction, "chkEnableAction");
            this.chkEnableAction.Name = "chkEnableAction";
            this.chkEnableAction.UseVisualStyleBackColor = true;
            this.chkEnableAction.CheckedChanged += new System.EventHandler(this.chkEnableAction_CheckedChanged);
            // 
            // tabPageSaveFile
            // 
            this.tabPageSaveFile.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabPageSaveFile.Controls.Add(this.lblLine2);
            this.tabPageSaveFile.Controls.Add(this.cmbIfDestExistsAction);
            this.tabPageSaveFile.Controls.Add(this.lblIfDestExists);
            this.tabPageSaveFile.Controls.Add(this.nudCounterStart);
            this.tabPageSaveFile.Controls.Add(this.lblCounterStart);
            this.tabPageSaveFile.Controls.Add(this.btnSelectVariablesFilename);
            this.tabPageSaveFile.Controls.Add(this.txtFilename);
            this.tabPageSaveFile.Controls.Add(this.lblFilename);
            this.tabPageSaveFile.Controls.Add(this.btnSelectVariablesDestinationFolder);
            this.tabPageSaveFile.Controls.Add(this.btnBrowseDestinationFolder);
            this.tabPageSaveFile.Controls.Add(this.txtDestinationFolder);
            this.tabPageSaveFile.Controls.Add(this.lblDestinationFolder);
            this.tabPageSaveFile.Controls.Add(this.grpSavingMode);
            resources.ApplyResources(this.tabPageSaveFile, "tabPageSaveFile");
            this.tabPageSaveFile.Name = "tabPageSaveFile";
            // 
            // lblLine2
            // 
            resources.ApplyResources(this.lblLine2, "lblLine2");
            this.lblLine2.BackColor = System.Drawing.Color.Gray;
            this.lblLine2.Name = "lblLine2";
            // 
            // cmbIfDestExistsAction
            // 
            resources.ApplyResources(this.cmbIfDestExistsAction, "cmbIfDestExistsAction");
            this.cmbIfDestExistsAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIfDestExistsAction.FormattingEnabled = true;
            this.cmbIfDestExistsAction.Items.AddRange(new object[] {
            resources.GetString("cmbIfDestExistsAction.Items"),
            resources.GetString("cmbIfDestExistsAction.Items1"),
            resources.GetString("cmbIfDestExistsAction.Items2")});
            this.cmbIfDestExistsAction.Name = "cmbIfDestExistsAction";
            this.cmbIfDestExistsAction.SelectedIndexChanged += new System.EventHandler(this.cmbIfDestExistsAction_SelectedIndexChanged);
            // 
            // lblIfDestExists
            // 
            resources.ApplyResources(this.lblIfDestExists, "lblIfDestExists");
            this.lblIfDestExists.Name = "lblIfDestExists";
            // 
            // nudCounterStart
            // 
            resources.ApplyResources(this.nudCounterStart, "nudCounterStart");
            this.nudCounterStart.Name = "nudCounterStart";
            this.nudCounterStart.ValueChanged += new System.EventHandler(this.nudCounterStart_ValueChanged);
            // 
            // lblCounterStart
            // 
            resources.ApplyResources(this.lblCounterStart, "lblCounterStart");
            this.lblCounterStart.Name = "lblCounterStart";
            // 
            // btnSelectVariablesFilename
            // 
            resources.ApplyResources(this.btnSelectVariablesFilename, "btnSelectVariablesFilename");
            this.btnSelectVariablesFilename.Name = "btnSelectVariablesFilename";
            this.btnSelectVariablesFilename.UseVisualStyleBackColor = true;
            this.btnSelectVariablesFilename.Click += new System.EventHandler(this.btnSelectVariablesFilename_Click);
            // 
            // txtFilename
            // 
            resources.ApplyResources(this.txtFilename, "txtFilename");
            this.txtFilename.Name = "txtFilename";
            this.txtFilename.TextChanged += new System.EventHandler(this.txtFilename_TextChanged);
            // 
            // lblFilename
            // 
            resources.ApplyResources(this.lblFilename, "lblFilename");
            this.lblFilename.Name = "lblFilename";
            // 
            // btnSelectVariablesDestinationFolder
            // 
            resources.ApplyResources(this.btnSelectVariablesDestinationFolder, "btnSelectVariablesDestinationFolder");
            this.btnSelectVariablesDestinationFolder.Name = "btnSelectVariablesDestinationFolder";
            this.btnSelectVariablesDestinationFolder.UseVisualStyleBackColor = true;
            this.btnSelectVariablesDestinationFolder.Click += new System.EventHandler(this.btnSelectVariablesDestinationFolder_Click);
            // 
            // btnBrowseDestinationFolder
            // 
            resources.ApplyResources(this.btnBrowseDestinationFolder, "btnBrowseDestinationFolder");
            this.btnBrowseDestinationFolder.Name = "btnBrowseDestinationFolder";
            this.btnBrowseDestinationFolder.UseVisualStyleBackColor = true;
            this.btnBrowseDestinationFolder.Click += new System.EventHandler(this.btnBrowseDestinationFolder_Click);
            // 
            // txtDestinationFolder
            // 
            resources.ApplyResources(this.txtDestinationFolder, "txtDestinationFolder");
            this.txtDestinationFolder.Name = "txtDestinationFolder";
            this.txtDestinationFolder.TextChanged += new System.EventHandler(this.txtDestinationFolder_TextChanged);
            // 
            // lblDestinationFolder
            // 
            resources.ApplyResources(this.lblDestinationFolder, "lblDestinationFolder");
            this.lblDestinationFolder.Name = "lblDestinationFolder";
            // 
            // grpSavingMode
            // 
            resources.ApplyResources(this.grpSavingMode, "grpSavingMode");
            this.grpSavingMode.Controls.Add(this.chkRememberSelectedFolder);
            this.grpSavingMode.Controls.Add(this.rdbDontUseDialog);
            this.grpSavingMode.Controls.Add(this.rdbUseDialog);
            this.grpSavingMode.Name = "grpSavingMode";
            this.grpSavingMode.TabStop = false;
            // 
            // chkRememberSelectedFolder
            // 
            resources.ApplyResources(this.chkRememberSelectedFolder, "chkRememberSelectedFolder");
            this.chkRememberSelectedFolder.Name = "chkRememberSelectedFolder";
            this.chkRememberSelectedFolder.UseVisualStyleBackColor = true;
            this.chkRememberSelectedFolder.CheckedChanged += new System.EventHandler(this.chkRememberSelectedFolder_CheckedChanged);
            // 
            // rdbDontUseDialog
            // 
            resources.ApplyResources(this.rdbDontUseDialog, "rdbDontUseDialog");
            this.rdbDontUseDialog.Name = "rdbDontUseDialog";
            this.rdbDontUseDialog.TabStop = true;
            this.rdbDontUseDialog.UseVisualStyleBackColor = true;
            this.rdbDontUseDialog.CheckedChanged += new System.EventHandler(this.rdbDontUseDialog_CheckedChanged);
            // 
            // rdbUseDialog
            // 
            resources.ApplyResources(this.rdbUseDialog, "rdbUseDialog");
            this.rdbUseDialog.Name = "rdbUseDialog";
            this.rdbUseDialog.TabStop = true;
            this.rdbUseDialog.UseVisualStyleBackColor = true;
            this.rdbUseDialog.CheckedChanged += new System.EventHandler(this.rdbUseDialog_CheckedChanged);
            // 
            // tabFolder
            // 
            this.tabFolder.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabFolder.Controls.Add(this.tbChain);
            this.tabFolder.Controls.Add(this.tbPrinter);
            this.tabFolder.Controls.Add(this.lblArchiveFolder);
            this.tabFolder.Controls.Add(this.lblChain);
            this.tabFolder.Controls.Add(this.bOutputPath);
            this.tabFolder.Controls.Add(this.lblPrinter);
            this.tabFolder.Controls.Add(this.gbAction);
            this.tabFolder.Controls.Add(this.tbArchiveFolder);
            this.tabFolder.Controls.Add(this.grpMonitoredFolder);
            this.tabFolder.Controls.Add(this.cbAskFolder);
            this.tabFolder.Controls.Add(this.lblProcessingFolder);
            this.tabFolder.Controls.Add(this.btIntermediateFolder);
            this.tabFolder.Controls.Add(this.tbProcessingFolder);
            resources.ApplyResources(this.tabFolder, "tabFolder");
            this.tabFolder.Name = "tabFolder";
            // 
            // tbChain
            // 
            resources.ApplyResources(this.tbChain, "tbChain");
            this.tbChain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tbChain.Name = "tbChain";
            // 
            // tbPrinter
            // 
            this.tbPrinter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.tbPrinter, "tbPrinter");
            this.tbPrinter.Name = "tbPrinter";
            // 
            // lblArchiveFolder
            // 
            resources.ApplyResources(this.lblArchiveFolder, "lblArchiveFolder");
            this.lblArchiveFolder.Name = "lblArchiveFolder";
            // 
            // lblChain
            // 
            resources.ApplyResources(this.lblChain, "lblChain");
            this.lblChain.Name = "lblChain";
            // 
            // bOutputPath
            // 
            resources.ApplyResources(this.bOutputPath, "bOutputPath");
            this.bOutputPath.Name = "bOutputPath";
            this.bOutputPath.UseVisualStyleBackColor = true;
            this.bOutputPath.Click += new System.EventHandler(this.bOutputPath_Click);
            // 
            // lblPrinter
            // 
            resources.ApplyResources(this.lblPrinter, "lblPrinter");
            this.lblPrinter.Name = "lblPrinter";
            // 
            // gbAction
            // 
            resources.ApplyResources(this.gbAction, "gbAction");
            this.gbAction.Controls.Add(this.chkEnableConfirmationAfterProcessing);
            this.gbAction.Controls.Add(this.rbActionKeep);
            this.gbAction.Controls.Add(this.rbActionMove);
            this.gbAction.Controls.Add(this.rbActionDelete);
            this.gbAction.Name = "gbAction";
            this.gbAction.TabStop = false;
            // 
            // chkEnableConfirmationAfterProcessing
            // 
            resources.ApplyResources(this.chkEnableConfirmationAfterProcessing, "chkEnableConfirmationAfterProcessing");
            this.chkEnableConfirmationAfterProcessing.Name = "chkEnableConfirmationAfterProcessing";
            this.chkEnableConfirmationAfterProcessing.UseVisualStyleBackColor = true;
            this.chkEnableConfirmationAfterProcessing.CheckedChanged += new System.EventHandler(this.chkEnableConfirmationAfterProcessing_CheckedChanged);
            // 
            // rbActionKeep
            // 
            resources.ApplyResources(this.rbActionKeep, "rbActionKeep");
            this.rbActionKeep.Name = "rbActionKeep";
            this.rbActionKeep.TabStop = true;
            this.rbActionKeep.UseVisualStyleBackColor = true;
            this.rbActionKeep.CheckedChanged += new System.EventHandler(this.rbActionKeep_CheckedChanged);
            // 
            // rbActionMove
            // 
            resources.ApplyResources(this.rbActionMove, "rbActionMove");
            this.rbActionMove.Name = "rbActionMove";
            this.rbActionMove.TabStop = true;
            this.rbActionMove.UseVisualStyleBackColor = true;
            this.rbActionMove.CheckedChanged += new System.EventHandler(this.rbActionMove_CheckedChanged);
            // 
            // rbActionDelete
            // 
            resources.ApplyResources(this.rbActionDelete, "rbActionDelete");
            this.rbActionDelete.Name = "rbActionDelete";
            this.rbActionDelete.TabStop = true;
            this.rbActionDelete.UseVisualStyleBackColor = true;
            this.rbActionDelete.CheckedChanged += new System.EventHandler(this.rbActionDelete_CheckedChanged);
            // 
            // tbArchiveFolder
            // 
            resources.ApplyResources(this.tbArchiveFolder, "tbArchiveFolder");
            this.tbArchiveFolder.Name = "tbArchiveFolder";
            this.tbArchiveFolder.TextChanged += new System.EventHandler(this.tbOutputPath_TextChanged);
            // 
            // grpMonitoredFolder
            // 
            resources.ApplyResources(this.grpMonitoredFolder, "grpMonitoredFolder");
            this.grpMonitoredFolder.Controls.Add(this.cbMonitorizeFolder);
            this.grpMonitoredFolder.Controls.Add(this.lbMonitorFolder);
            this.grpMonitoredFolder.Controls.Add(this.tbMonitorizedPath);
            this.grpMonitoredFolder.Controls.Add(this.bMonitorizedPath);
            this.grpMonitoredFolder.Name = "grpMonitoredFolder";
            this.grpMonitoredFolder.TabStop = false;
            // 
            // cbMonitorizeFolder
            // 
            resources.ApplyResources(this.cbMonitorizeFolder, "cbMonitorizeFolder");
            this.cbMonitorizeFolder.Name = "cbMonitorizeFolder";
            this.cbMonitorizeFolder.UseVisualStyleBackColor = true;
            this.cbMonitorizeFolder.CheckedChanged += new System.EventHandler(this.cbMonitorizeFolder_CheckedChanged);
            // 
            // lbMonitorFolder
            // 
            resources.ApplyResources(this.lbMonitorFolder, "lbMonitorFolder");
            this.lbMonitorFolder.Name = "lbMonitorFolder";
            // 
            // tbMonitorizedPath
            // 
            resources.ApplyResources(this.tbMonitorizedPath, "tbMonitorizedPath");
            this.tbMonitorizedPath.Name = "tbMonitorizedPath";
            this.tbMonitorizedPath.TextChanged += new System.EventHandler(this.tbMonitorizedPath_TextChanged);
            // 
            // bMonitorizedPath
            // 
            resources.ApplyResources(this.bMonitorizedPath, "bMonitorizedPath");
            this.bMonitorizedPath.Name = "bMonitorizedPath";
            this.bMonitorizedPath.UseVisualStyleBackColor = true;
            this.bMonitorizedPath.Click += new System.EventHandler(this.bMonitorizedPath_Click);
            // 
            // cbAskFolder
            // 
            resources.ApplyResources(this.cbAskFolder, "cbAskFolder");
            this.cbAskFolder.Name = "cbAskFolder";
            this.cbAskFolder.UseVisualStyleBackColor = true;
            this.cbAskFolder.CheckedChanged += new System.EventHandler(this.cbAskFolder_CheckedChanged);
            // 
            // lblProcessingFolder
            // 
            resources.ApplyResources(this.lblProcessingFolder, "lblProcessingFolder");
            this.lblProcessingFolder.Name = "lblProcessingFolder";
            // 
            // btIntermediateFolder
            // 
            resources.ApplyResources(this.btIntermediateFolder, "btIntermediateFolder");
            this.btIntermediateFolder.Name = "btIntermediateFolder";
            this.btIntermediateFolder.UseVisualStyleBackColor = true;
            this.btIntermediateFolder.Click += new System.EventHandler(this.btIntermediateFolder_Click);
            // 
            // tbProcessingFolder
            // 
            resources.ApplyResources(this.tbProcessingFolder, "tbProcessingFolder");
            this.tbProcessingFolder.Name = "tbProcessingFolder";
            this.tbProcessingFolder.TextChanged += new System.EventHandler(this.tbMonitorizedPath_TextChanged);
            // 
            // tabSettings
            // 
            this.tabSettings.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabSettings.Controls.Add(this.lblLanguage);
            this.tabSettings.Controls.Add(this.cbLang);
            this.tabSettings.Controls.Add(this.cbAskOptions);
            this.tabSettings.Controls.Add(this.cbAutostart);
            resources.ApplyResources(this.tabSettings, "tabSettings");
            this.tabSettings.Name = "tabSettings";
            // 
            // lblLanguage
            // 
            resources.ApplyResources(this.lblLanguage, "lblLanguage");
            this.lblLanguage.Name = "lblLanguage";
            // 
            // cbLang
            // 
            this.cbLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLang.FormattingEnabled = true;
            resources.ApplyResources(this.cbLang, "cbLang");
            this.cbLang.Name = "cbLang";
            this.cbLang.SelectedIndexChanged += new System.EventHandler(this.cbLang_SelectedIndexChanged);
            // 
            // cbAskOptions
            // 
            resources.ApplyResources(this.cbAskOptions, "cbAskOptions");
            this.cbAskOptions.Name = "cbAskOptions";
            this.cbAskOptions.UseVisualStyleBackColor = true;
            this.cbAskOptions.CheckedChanged += new System.EventHandler(this.cbAskOptions_CheckedChanged);
            // 
            // cbAutostart
            // 
            resources.ApplyResources(this.cbAutostart, "cbAutostart");
            this.cbAutostart.Name = "cbAutostart";
            this.cbAutostart.UseVisualStyleBackColor = true;
            this.cbAutostart.CheckedChanged += new System.EventHandler(this.cbAutostart_CheckedChanged);
            // 
            // bApply
            // 
            resources.ApplyResources(this.bApply, "bApply");
            this.bApply.Name = "bApply";
            this.bApply.UseVisualStyleBackColor = true;
            this.bApply.Click += new System.EventHandler(this.bApply_Click);
            // 
            // cmsVariablesForDestinationFolder
            // 
            this.cmsVariablesForDestinationFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uSERPROFILEToolStripMenuItem,
            this.uSERDOCUMENTSToolStripMenuItem,
            this.tEMPToolStripMenuItem,
            this.dATEToolStripMenuItem,
            this.tIMEToolStripMenuItem,
            this.wSNAMEToolStripMenuItem,
            this.nTUSERToolStripMenuItem,
            this.pRINTERToolStripMenuItem1,
            this.dOCNAMEToolStripMenuItem1});
            this.cmsVariablesForDestinationFolder.Name = "cmsVariablesForDestinationFolder";
            resources.ApplyResources(this.cmsVariablesForDestinationFolder, "cmsVariablesForDestinationFolder");
            this.cmsVariablesForDestinationFolder.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmsVariablesForDestinationFolder_ItemClicked);
            // 
            // uSERPROFILEToolStripMenuItem
            // 
            this.uSERPROFILEToolStripMenuItem.Name = "uSERPROFILEToolStripMenuItem";
            resources.ApplyResources(this.uSERPROFILEToolStripMenuItem, "uSERPROFILEToolStripMenuItem");
            // 
            // uSERDOCUMENTSToolStripMenuItem
            // 
            this.uSERDOCUMENTSToolStripMenuItem.Name = "uSERDOCUMENTSToolStripMenuItem";
            resources.ApplyResources(this.uSERDOCUMENTSToolStripMenuItem, "uSERDOCUMENTSToolStripMenuItem");
            // 
            // tEMPToolStripMenuItem
            // 
            this.tEMPToolStripMenuItem.Name = "tEMPToolStripMenuItem";
            resources.ApplyResources(this.tEMPToolStripMenuItem, "tEMPToolStripMenuItem");
            // 
            // dATEToolStripMenuItem
            // 
            this.dATEToolStripMenuItem.Name = "dATEToolStripMenuItem";
            resources.ApplyResources(this.dATEToolStripMenuItem, "dATEToolStripMenuItem");
            // 
            // tIMEToolStripMenuItem
            // 
            this.tIMEToolStripMenuItem.Name = "tIMEToolStripMenuItem";
            resources.ApplyResources(this.tIMEToolStripMenuItem, "tIMEToolStripMenuItem");
            // 
            // wSNAMEToolStripMenuItem
            // 
            this.wSNAMEToolStripMenuItem.Name = "wSNAMEToolStripMenuItem";
            resources.ApplyResources(this.wSNAMEToolStripMenuItem, "wSNAMEToolStripMenuItem");
            // 
            // nTUSERToolStripMenuItem
            // 
            this.nTUSERToolStripMenuItem.Name = "nTUSERToolStripMenuItem";
            resources.ApplyResources(this.nTUSERToolStripMenuItem, "nTUSERToolStripMenuItem");
            // 
            // pRINTERToolStripMenuItem1
            // 
            this.pRINTERToolStripMenuItem1.Name = "pRINTERToolStripMenuItem1";
            resources.ApplyResources(this.pRINTERToolStripMenuItem1, "pRINTERToolStripMenuItem1");
            // 
            // dOCNAMEToolStripMenuItem1
            // 
            this.dOCNAMEToolStripMenuItem1.Name = "dOCNAMEToolStripMenuItem1";
            resources.ApplyResources(this.dOCNAMEToolStripMenuItem1, "dOCNAMEToolStripMenuItem1");
            // 
            // cmsVariablesForFilename
            // 
            this.cmsVariablesForFilename.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dATEToolStripMenuItem1,
            this.tIMEToolStripMenuItem1,
            this.wSNAMEToolStripMenuItem1,
            this.nTUSERToolStripMenuItem1,
            this.pRINTERToolStripMenuItem2,
            this.dOCNAMEToolStripMenuItem,
            this.cOUNTERToolStripMenuItem,
            this.uSERINPUTToolStripMenuItem});
            this.cmsVariablesForFilename.Name = "cmsVariablesForFilename";
            resources.ApplyResources(this.cmsVariablesForFilename, "cmsVariablesForFilename");
            this.cmsVariablesForFilename.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmsVariablesForFilename_ItemClicked);
            // 
            // dATEToolStripMenuItem1
            // 
            this.dATEToolStripMenuItem1.Name = "dATEToolStripMenuItem1";
            resources.ApplyResources(this.dATEToolStripMenuItem1, "dATEToolStripMenuItem1");
            // 
            // tIMEToolStripMenuItem1
            // 
            this.tIMEToolStripMenuItem1.Name = "tIMEToolStripMenuItem1";
            resources.ApplyResources(this.tIMEToolStripMenuItem1, "tIMEToolStripMenuItem1");
            // 
            // wSNAMEToolStripMenuItem1
            // 
            this.wSNAMEToolStripMenuItem1.Name = "wSNAMEToolStripMenuItem1";
            resources.ApplyResources(this.wSNAMEToolStripMenuItem1, "wSNAMEToolStripMenuItem1");
            // 
            // nTUSERToolStripMenuItem1
            // 
            this.nTUSERToolStripMenuItem1.Name = "nTUSERToolStripMenuItem1";
            resources.ApplyResources(this.nTUSERToolStripMenuItem1, "nTUSERToolStripMenuItem1");
            // 
            // pRINTERToolStripMenuItem2
            // 
            this.pRINTERToolStripMenuItem2.Name = "pRINTERToolStripMenuItem2";
            resources.ApplyResources(this.pRINTERToolStripMenuItem2, "pRINTERToolStripMenuItem2");
            // 
            // dOCNAMEToolStripMenuItem
            // 
            this.dOCNAMEToolStripMenuItem.Name = "dOCNAMEToolStripMenuItem";
            resources.ApplyResources(this.dOCNAMEToolStripMenuItem, "dOCNAMEToolStripMenuItem");
            // 
            // cOUNTERToolStripMenuItem
            // 
            this.cOUNTERToolStripMenuItem.Name = "cOUNTERToolStripMenuItem";
            resources.ApplyResources(this.cOUNTERToolStripMenuItem, "cOUNTERToolStripMenuItem");
            // 
            // uSERINPUTToolStripMenuItem
            // 
            this.uSERINPUTToolStripMenuItem.Name = "uSERINPUTToolStripMenuItem";
            resources.ApplyResources(this.uSERINPUTToolStripMenuItem, "uSERINPUTToolStripMenuItem");
            // 
            // bSaveESFX
            // 
            resources.ApplyResources(this.bSaveESFX, "bSaveESFX");
            this.bSaveESFX.Name = "bSaveESFX";
            this.bSaveESFX.UseVisualStyleBackColor = true;
            this.bSaveESFX.Click += new System.EventHandler(this.bSaveESFX_Click);
            // 
            // FConfig
            // 
            this.AcceptButton = this.bOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.Controls.Add(this.bSaveESFX);
            this.Controls.Add(this.bApply);
            this.Controls.Add(this.tabConfig);
            this.Controls.Add(this.bOk);
            this.Controls.Add(this.bCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FConfig";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FConfig_FormClosing);
            this.Load += new System.EventHandler(this.FConfig_Load);
            this.VisibleChanged += new System.EventHandler(this.FConfig_VisibleChanged);
            this.tabConfig.ResumeLayout(false);
            this.tabPrinters.ResumeLayout(false);
            this.tabPrinters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAvailablePlugins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvChainPlugins)).EndInit();
            this.tabPagePrinterSettings.ResumeLayout(false);
            this.tabPagePrinterSettings.PerformLayout();
            this.tabPageAction.ResumeLayout(false);
            this.tabPageAction.PerformLayout();
            this.cmsVariablesForCommandline.ResumeLayout(false);
            this.tabPageSaveFile.ResumeLayout(false);
            this.tabPageSaveFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCounterStart)).EndInit();
            this.grpSavingMode.ResumeLayout(false);
            this.grpSavingMode.PerformLayout();
            this.tabFolder.ResumeLayout(false);
            this.tabFolder.PerformLayout();
            this.gbAction.ResumeLayout(false);
            this.gbAction.PerformLayout();
            this.grpMonitoredFolder.ResumeLayout(false);
            this.grpMonitoredFolder.PerformLayout();
            this.tabSettings.ResumeLayout(false);
            this.tabSettings.PerformLayout();
            this.cmsVariablesForDestinationFolder.ResumeLayout(false);
            this.cmsVariablesForFilename.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Label lblEdocPrinters;
        /// <summary>
        /// The items are eDocPrinter objects. SaveAll calls WriteValues on every item, not only on
        /// the selected one.
        /// </summary>
        private System.Windows.Forms.ComboBox cbEDocPrinters;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Button bOk;
        private System.Windows.Forms.Label lblCurrentChain;
        /// <summary>
        /// The items are eDocChain objects. SaveChains clears printer.Chains and rebuilds it from
        /// these items, so a chain missing from this list is dropped on save.
        /// </summary>
        private System.Windows.Forms.ComboBox cbChains;
        private System.Windows.Forms.TabControl tabConfig;
        private System.Windows.Forms.TabPage tabPrinters;
        /// <summary>
        /// LoadConfig finds this page by comparing its Name to "tabFolder" without regard to case.
        /// The constructor keeps a reference to it so it can be inserted again after removal.
        /// </summary>
        private System.Windows.Forms.TabPage tabFolder;
        private System.Windows.Forms.Button bMonitorizedPath;
        private System.Windows.Forms.TextBox tbMonitorizedPath;
        private System.Windows.Forms.Label lbMonitorFolder;
        private System.Windows.Forms.Button bOutputPath;
        private System.Windows.Forms.TextBox tbArchiveFolder;
        private System.Windows.Forms.Label lblArchiveFolder;
        private System.Windows.Forms.Button bChainDelete;
        private System.Windows.Forms.Button bChainCopy;
        private System.Windows.Forms.Button bChainNew;
        private System.Windows.Forms.Button bRenameChain;
        private System.Windows.Forms.TextBox tbDescription;
        /// <summary>
        /// KeyPress rejects path and separator characters. Because the name is also used as a
        /// folder name when default folders are moved on rename, text pasted into the box bypasses
        /// this filter.
        /// </summary>
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblChainName;
        /// <summary>
        /// Each row's Tag holds its eDocPlugin. The row order is written back as the chain's plugin
        /// order by SaveSelectedCurrentChain, SaveChains and SaveValues.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvChainPlugins;
        /// <summary>
        /// SelectPairPlugin and EnableButtons tell the two grids apart by their Name strings, so
        /// renaming either grid changes which branch those methods run.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvAvailablePlugins;
        private System.Windows.Forms.Label lblChainPlugins;
        private System.Windows.Forms.Button bPluginAdd;
        private System.Windows.Forms.Label lblAvailablePlugins;
        private System.Windows.Forms.Button bPluginConfigure;
        private System.Windows.Forms.Button bPluginMoveDown;
        private System.Windows.Forms.Button bPluginMoveUp;
        private System.Windows.Forms.Button bPluginRemove;
        private System.Windows.Forms.Button bApply;
        private System.Windows.Forms.Label lblLine1;
        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.TabPage tabSettings;
        private System.Windows.Forms.CheckBox cbAutostart;
        private System.Windows.Forms.CheckBox cbMonitorizeFolder;
        private System.Windows.Forms.CheckBox cbAskOptions;
        private System.Windows.Forms.CheckBox cbAskChain;
        private System.Windows.Forms.ToolTip toolTipConfig;
        private System.Windows.Forms.GroupBox grpMonitoredFolder;
        private System.Windows.Forms.GroupBox gbAction;
        private System.Windows.Forms.RadioButton rbActionKeep;
        private System.Windows.Forms.RadioButton rbActionMove;
        private System.Windows.Forms.RadioButton rbActionDelete;
        private System.Windows.Forms.CheckBox cbAskFolder;
        private System.Windows.Forms.Label lblProcessingFolder;
        private System.Windows.Forms.Button btIntermediateFolder;
        private System.Windows.Forms.TextBox tbProcessingFolder;
        private System.Windows.Forms.Label lblChain;
        private System.Windows.Forms.Label lblPrinter;
        private System.Windows.Forms.Label lblLanguage;
        /// <summary>
        /// The selected index is saved as the language setting. SaveValues shows the
        /// change-language message only when the index differs from the stored one.
        /// </summary>
        private System.Windows.Forms.ComboBox cbLang;
        private System.Windows.Forms.Label tbChain;
        private System.Windows.Forms.Label tbPrinter;
        private System.Windows.Forms.Button btnRefreshPlugins;
        private System.Windows.Forms.TabPage tabPagePrinterSettings;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnRename;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnImport;
        /// <summary>
        /// The items are ESFXFile objects. Copy and rename build the file path from the item's
        /// ToString plus ".esfx".
        /// </summary>
        private System.Windows.Forms.ComboBox cmbEsfx;
        private System.Windows.Forms.Label lblPrinterSettings;
        private System.Windows.Forms.TabPage tabPageAction;
        private System.Windows.Forms.CheckBox chkEnableAction;
        private System.Windows.Forms.Label lblCommandLine;
        private System.Windows.Forms.Label lblProcess;
        private System.Windows.Forms.Label lblActionType;
        /// <summary>
        /// The selected index is cast to the action type. Only index 0 enables the process and
        /// command line fields.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbActionType;
        private System.Windows.Forms.TextBox txtCommandline;
        private System.Windows.Forms.TextBox txtProcess;
        private System.Windows.Forms.Button btnSelectVariablesForCommandline;
        private System.Windows.Forms.Button btnBrowseProcess;
        /// <summary>
        /// The clicked item's Text is inserted as it stands at the caret. The menu item texts are
        /// therefore the variable tokens themselves.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cmsVariablesForCommandline;
        private System.Windows.Forms.ToolStripMenuItem nAMEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fOLDERToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pATHToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pRINTERToolStripMenuItem;
        private System.Windows.Forms.CheckBox chkEnableConfirmationAfterProcessing;
        private System.Windows.Forms.TabPage tabPageSaveFile;
        private System.Windows.Forms.GroupBox grpSavingMode;
        private System.Windows.Forms.CheckBox chkRememberSelectedFolder;
        private System.Windows.Forms.RadioButton rdbDontUseDialog;
        private System.Windows.Forms.RadioButton rdbUseDialog;
        /// <summary>
        /// The selected index is cast straight to saveAsIfDestinatioExistsTypeEx, so the item order
        /// must match that enum. A missing selection is saved as 0.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbIfDestExistsAction;
        private System.Windows.Forms.Label lblIfDestExists;
        /// <summary>
        /// The value is cast to int when saved.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudCounterStart;
        private System.Windows.Forms.Label lblCounterStart;
        private System.Windows.Forms.Button btnSelectVariablesFilename;
        private System.Windows.Forms.TextBox txtFilename;
        private System.Windows.Forms.Label lblFilename;
        private System.Windows.Forms.Button btnSelectVariablesDestinationFolder;
        private System.Windows.Forms.Button btnBrowseDestinationFolder;
        private System.Windows.Forms.TextBox txtDestinationFolder;
        private System.Windows.Forms.Label lblDestinationFolder;
        private System.Windows.Forms.Label lblLine2;
        private System.Windows.Forms.ContextMenuStrip cmsVariablesForDestinationFolder;
        private System.Windows.Forms.ToolStripMenuItem uSERPROFILEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uSERDOCUMENTSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tEMPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dATEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tIMEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wSNAMEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nTUSERToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pRINTERToolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip cmsVariablesForFilename;
        private System.Windows.Forms.ToolStripMenuItem dATEToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tIMEToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem wSNAMEToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem nTUSERToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pRINTERToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem cOUNTERToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uSERINPUTToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPluginName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPluginDescription;
        private System.Windows.Forms.ToolStripMenuItem dOCNAMEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dOCNAMEToolStripMenuItem1;
        private System.Windows.Forms.CheckBox chkEnablePlugins;
        private System.Windows.Forms.Button bSaveESFX;
    }
}
