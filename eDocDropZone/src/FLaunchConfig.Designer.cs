namespace eDocDropZone
{
    partial class FLaunchConfig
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FLaunchConfig));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.cbEDocPrinters = new System.Windows.Forms.ComboBox();
            this.bCancel = new System.Windows.Forms.Button();
            this.bOk = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.cbChains = new System.Windows.Forms.ComboBox();
            this.tabConfig = new System.Windows.Forms.TabControl();
            this.tabPrinters = new System.Windows.Forms.TabPage();
            this.btnRefreshPlugins = new System.Windows.Forms.Button();
            this.cbAskChain = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.bPluginConfigure = new System.Windows.Forms.Button();
            this.bPluginMoveDown = new System.Windows.Forms.Button();
            this.bPluginMoveUp = new System.Windows.Forms.Button();
            this.bPluginRemove = new System.Windows.Forms.Button();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.bRenameChain = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.bChainDelete = new System.Windows.Forms.Button();
            this.tbName = new System.Windows.Forms.TextBox();
            this.bChainCopy = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.bPluginAdd = new System.Windows.Forms.Button();
            this.bChainNew = new System.Windows.Forms.Button();
            this.dgvAvailablePlugins = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvChainPlugins = new System.Windows.Forms.DataGridView();
            this.colPluginName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPluginDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tabFolder = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.tbChain = new System.Windows.Forms.TextBox();
            this.bOutputPath = new System.Windows.Forms.Button();
            this.tbPrinter = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.gbAction = new System.Windows.Forms.GroupBox();
            this.rbActionKeep = new System.Windows.Forms.RadioButton();
            this.rbActionMove = new System.Windows.Forms.RadioButton();
            this.rbActionDelete = new System.Windows.Forms.RadioButton();
            this.tbOutputPath = new System.Windows.Forms.TextBox();
            this.cbAskFolder = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.btIntermediateFolder = new System.Windows.Forms.Button();
            this.tbIntermediateFolder = new System.Windows.Forms.TextBox();
            this.toolTipConfig = new System.Windows.Forms.ToolTip(this.components);
            this.tabConfig.SuspendLayout();
            this.tabPrinters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAvailablePlugins)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvChainPlugins)).BeginInit();
            this.tabFolder.SuspendLayout();
            this.gbAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.toolTipConfig.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // cbEDocPrinters
            // 
            resources.ApplyResources(this.cbEDocPrinters, "cbEDocPrinters");
            this.cbEDocPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEDocPrinters.FormattingEnabled = true;
            this.cbEDocPrinters.Name = "cbEDocPrinters";
            this.toolTipConfig.SetToolTip(this.cbEDocPrinters, resources.GetString("cbEDocPrinters.ToolTip"));
            this.cbEDocPrinters.SelectedIndexChanged += new System.EventHandler(this.cbEDocPrinters_SelectedIndexChanged);
            // 
            // bCancel
            // 
            resources.ApplyResources(this.bCancel, "bCancel");
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Name = "bCancel";
            this.toolTipConfig.SetToolTip(this.bCancel, resources.GetString("bCancel.ToolTip"));
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // bOk
            // 
            resources.ApplyResources(this.bOk, "bOk");
            this.bOk.Name = "bOk";
            this.toolTipConfig.SetToolTip(this.bOk, resources.GetString("bOk.ToolTip"));
            this.bOk.UseVisualStyleBackColor = true;
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.toolTipConfig.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // cbChains
            // 
            resources.ApplyResources(this.cbChains, "cbChains");
            this.cbChains.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbChains.FormattingEnabled = true;
            this.cbChains.Name = "cbChains";
            this.toolTipConfig.SetToolTip(this.cbChains, resources.GetString("cbChains.ToolTip"));
            this.cbChains.SelectedIndexChanged += new System.EventHandler(this.cbChains_SelectedIndexChanged);
            // 
            // tabConfig
            // 
            resources.ApplyResources(this.tabConfig, "tabConfig");
            this.tabConfig.Controls.Add(this.tabPrinters);
            this.tabConfig.Controls.Add(this.tabFolder);
            this.tabConfig.Name = "tabConfig";
            this.tabConfig.SelectedIndex = 0;
            this.toolTipConfig.SetToolTip(this.tabConfig, resources.GetString("tabConfig.ToolTip"));
            // 
            // tabPrinters
            // 
            resources.ApplyResources(this.tabPrinters, "tabPrinters");
            this.tabPrinters.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabPrinters.Controls.Add(this.btnRefreshPlugins);
            this.tabPrinters.Controls.Add(this.cbAskChain);
            this.tabPrinters.Controls.Add(this.label10);
            this.tabPrinters.Controls.Add(this.label9);
            this.tabPrinters.Controls.Add(this.bPluginConfigure);
            this.tabPrinters.Controls.Add(this.bPluginMoveDown);
            this.tabPrinters.Controls.Add(this.bPluginMoveUp);
            this.tabPrinters.Controls.Add(this.bPluginRemove);
            this.tabPrinters.Controls.Add(this.tbDescription);
            this.tabPrinters.Controls.Add(this.bRenameChain);
            this.tabPrinters.Controls.Add(this.label6);
            this.tabPrinters.Controls.Add(this.bChainDelete);
            this.tabPrinters.Controls.Add(this.tbName);
            this.tabPrinters.Controls.Add(this.bChainCopy);
            this.tabPrinters.Controls.Add(this.label5);
            this.tabPrinters.Controls.Add(this.bPluginAdd);
            this.tabPrinters.Controls.Add(this.bChainNew);
            this.tabPrinters.Controls.Add(this.dgvAvailablePlugins);
            this.tabPrinters.Controls.Add(this.dgvChainPlugins);
            this.tabPrinters.Controls.Add(this.cbEDocPrinters);
            this.tabPrinters.Controls.Add(this.label1);
            this.tabPrinters.Controls.Add(this.cbChains);
            this.tabPrinters.Controls.Add(this.label2);
            this.tabPrinters.Controls.Add(this.label8);
            this.tabPrinters.Controls.Add(this.label7);
            this.tabPrinters.Name = "tabPrinters";
            this.toolTipConfig.SetToolTip(this.tabPrinters, resources.GetString("tabPrinters.ToolTip"));
            // 
            // btnRefreshPlugins
            // 
            resources.ApplyResources(this.btnRefreshPlugins, "btnRefreshPlugins");
            this.btnRefreshPlugins.Image = eDocDropZone.Properties.Resources.refresh;
            this.btnRefreshPlugins.Name = "btnRefreshPlugins";
            this.toolTipConfig.SetToolTip(this.btnRefreshPlugins, resources.GetString("btnRefreshPlugins.ToolTip"));
            this.btnRefreshPlugins.UseVisualStyleBackColor = true;
            this.btnRefreshPlugins.Click += new System.EventHandler(this.btnRefreshPlugins_Click);
            // 
            // cbAskChain
            // 
            resources.ApplyResources(this.cbAskChain, "cbAskChain");
            this.cbAskChain.Name = "cbAskChain";
            this.toolTipConfig.SetToolTip(this.cbAskChain, resources.GetString("cbAskChain.ToolTip"));
            this.cbAskChain.UseVisualStyleBackColor = true;
            this.cbAskChain.CheckedChanged += new System.EventHandler(this.cbAskChain_CheckedChanged);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.BackColor = System.Drawing.Color.Gray;
            this.label10.Name = "label10";
            this.toolTipConfig.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.BackColor = System.Drawing.Color.Gray;
            this.label9.Name = "label9";
            this.toolTipConfig.SetToolTip(this.label9, resources.GetString("label9.ToolTip"));
            // 
            // bPluginConfigure
            // 
            resources.ApplyResources(this.bPluginConfigure, "bPluginConfigure");
            this.bPluginConfigure.Name = "bPluginConfigure";
            this.toolTipConfig.SetToolTip(this.bPluginConfigure, resources.GetString("bPluginConfigure.ToolTip"));
            this.bPluginConfigure.UseVisualStyleBackColor = true;
            this.bPluginConfigure.Click += new System.EventHandler(this.bConfigurePlugin_Click);
            // 
            // bPluginMoveDown
            // 
            resources.ApplyResources(this.bPluginMoveDown, "bPluginMoveDown");
            this.bPluginMoveDown.Name = "bPluginMoveDown";
            this.toolTipConfig.SetToolTip(this.bPluginMoveDown, resources.GetString("bPluginMoveDown.ToolTip"));
            this.bPluginMoveDown.UseVisualStyleBackColor = true;
            this.bPluginMoveDown.Click += new System.EventHandler(this.bMoveDownPlugin_Click);
            // 
            // bPluginMoveUp
            // 
            resources.ApplyResources(this.bPluginMoveUp, "bPluginMoveUp");
            this.bPluginMoveUp.Name = "bPluginMoveUp";
            this.toolTipConfig.SetToolTip(this.bPluginMoveUp, resources.GetString("bPluginMoveUp.ToolTip"));
            this.bPluginMoveUp.UseVisualStyleBackColor = true;
            this.bPluginMoveUp.Click += new System.EventHandler(this.bMoveUpPlugin_Click);
            // 
            // bPluginRemove
            // 
            resources.ApplyResources(this.bPluginRemove, "bPluginRemove");
            this.bPluginRemove.Name = "bPluginRemove";
            this.toolTipConfig.SetToolTip(this.bPluginRemove, resources.GetString("bPluginRemove.ToolTip"));
            this.bPluginRemove.UseVisualStyleBackColor = true;
            this.bPluginRemove.Click += new System.EventHandler(this.bRemovePlugin_Click);
            // 
            // tbDescription
            // 
            resources.ApplyResources(this.tbDescription, "tbDescription");
            this.tbDescription.Name = "tbDescription";
            this.toolTipConfig.SetToolTip(this.tbDescription, resources.GetString("tbDescription.ToolTip"));
            // 
            // bRenameChain
            // 
            resources.ApplyResources(this.bRenameChain, "bRenameChain");
            this.bRenameChain.Name = "bRenameChain";
            this.toolTipConfig.SetToolTip(this.bRenameChain, resources.GetString("bRenameChain.ToolTip"));
            this.bRenameChain.UseVisualStyleBackColor = true;
            this.bRenameChain.Click += new System.EventHandler(this.bRenameChain_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            this.toolTipConfig.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // bChainDelete
            // 
            resources.ApplyResources(this.bChainDelete, "bChainDelete");
            this.bChainDelete.Image = eDocDropZone.Properties.Resources.chaindelete;
            this.bChainDelete.Name = "bChainDelete";
            this.toolTipConfig.SetToolTip(this.bChainDelete, resources.GetString("bChainDelete.ToolTip"));
            this.bChainDelete.UseVisualStyleBackColor = true;
            this.bChainDelete.Click += new System.EventHandler(this.bChainDelete_Click);
            // 
            // tbName
            // 
            resources.ApplyResources(this.tbName, "tbName");
            this.tbName.Name = "tbName";
            this.toolTipConfig.SetToolTip(this.tbName, resources.GetString("tbName.ToolTip"));
            this.tbName.TextChanged += new System.EventHandler(this.tbName_TextChanged);
            // 
            // bChainCopy
            // 
            resources.ApplyResources(this.bChainCopy, "bChainCopy");
            this.bChainCopy.Image = eDocDropZone.Properties.Resources.chaincopy;
            this.bChainCopy.Name = "bChainCopy";
            this.toolTipConfig.SetToolTip(this.bChainCopy, resources.GetString("bChainCopy.ToolTip"));
            this.bChainCopy.UseVisualStyleBackColor = true;
            this.bChainCopy.Click += new System.EventHandler(this.bChainCopy_Click);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.toolTipConfig.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // bPluginAdd
            // 
            resources.ApplyResources(this.bPluginAdd, "bPluginAdd");
            this.bPluginAdd.Name = "bPluginAdd";
            this.toolTipConfig.SetToolTip(this.bPluginAdd, resources.GetString("bPluginAdd.ToolTip"));
            this.bPluginAdd.UseVisualStyleBackColor = true;
            this.bPluginAdd.Click += new System.EventHandler(this.bAddPlugin_Click);
            // 
            // bChainNew
            // 
            resources.ApplyResources(this.bChainNew, "bChainNew");
            this.bChainNew.Image = eDocDropZone.Properties.Resources.chainnew;
            this.bChainNew.Name = "bChainNew";
            this.toolTipConfig.SetToolTip(this.bChainNew, resources.GetString("bChainNew.ToolTip"));
            this.bChainNew.UseVisualStyleBackColor = true;
            this.bChainNew.Click += new System.EventHandler(this.bChainNew_Click);
            // 
            // dgvAvailablePlugins
            // 
            resources.ApplyResources(this.dgvAvailablePlugins, "dgvAvailablePlugins");
            this.dgvAvailablePlugins.AllowUserToAddRows = false;
            this.dgvAvailablePlugins.AllowUserToDeleteRows = false;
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
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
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
            this.toolTipConfig.SetToolTip(this.dgvAvailablePlugins, resources.GetString("dgvAvailablePlugins.ToolTip"));
            this.dgvAvailablePlugins.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAvailablePlugins_CellClick);
            this.dgvAvailablePlugins.SelectionChanged += new System.EventHandler(this.dgvAvailablePlugins_SelectionChanged);
            this.dgvAvailablePlugins.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAvailablePlugins_CellDoubleClick);
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dgvChainPlugins
            // 
            resources.ApplyResources(this.dgvChainPlugins, "dgvChainPlugins");
            this.dgvChainPlugins.AllowUserToAddRows = false;
            this.dgvChainPlugins.AllowUserToDeleteRows = false;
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
            this.toolTipConfig.SetToolTip(this.dgvChainPlugins, resources.GetString("dgvChainPlugins.ToolTip"));
            this.dgvChainPlugins.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvChainPlugins_CellClick);
            this.dgvChainPlugins.SelectionChanged += new System.EventHandler(this.dgvChainPlugins_SelectionChanged);
            this.dgvChainPlugins.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvChainPlugins_CellContentClick);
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
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            this.toolTipConfig.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            this.toolTipConfig.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // tabFolder
            // 
            resources.ApplyResources(this.tabFolder, "tabFolder");
            this.tabFolder.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabFolder.Controls.Add(this.label4);
            this.tabFolder.Controls.Add(this.label13);
            this.tabFolder.Controls.Add(this.tbChain);
            this.tabFolder.Controls.Add(this.bOutputPath);
            this.tabFolder.Controls.Add(this.tbPrinter);
            this.tabFolder.Controls.Add(this.label12);
            this.tabFolder.Controls.Add(this.gbAction);
            this.tabFolder.Controls.Add(this.tbOutputPath);
            this.tabFolder.Controls.Add(this.cbAskFolder);
            this.tabFolder.Controls.Add(this.label11);
            this.tabFolder.Controls.Add(this.btIntermediateFolder);
            this.tabFolder.Controls.Add(this.tbIntermediateFolder);
            this.tabFolder.Name = "tabFolder";
            this.toolTipConfig.SetToolTip(this.tabFolder, resources.GetString("tabFolder.ToolTip"));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.toolTipConfig.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            this.toolTipConfig.SetToolTip(this.label13, resources.GetString("label13.ToolTip"));
            // 
            // tbChain
            // 
            resources.ApplyResources(this.tbChain, "tbChain");
            this.tbChain.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tbChain.Name = "tbChain";
            this.toolTipConfig.SetToolTip(this.tbChain, resources.GetString("tbChain.ToolTip"));
            // 
            // bOutputPath
            // 
            resources.ApplyResources(this.bOutputPath, "bOutputPath");
            this.bOutputPath.Name = "bOutputPath";
            this.toolTipConfig.SetToolTip(this.bOutputPath, resources.GetString("bOutputPath.ToolTip"));
            this.bOutputPath.UseVisualStyleBackColor = true;
            this.bOutputPath.Click += new System.EventHandler(this.bOutputPath_Click);
            // 
            // tbPrinter
            // 
            resources.ApplyResources(this.tbPrinter, "tbPrinter");
            this.tbPrinter.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tbPrinter.Name = "tbPrinter";
            this.toolTipConfig.SetToolTip(this.tbPrinter, resources.GetString("tbPrinter.ToolTip"));
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            this.toolTipConfig.SetToolTip(this.label12, resources.GetString("label12.ToolTip"));
            // 
            // gbAction
            // 
            resources.ApplyResources(this.gbAction, "gbAction");
            this.gbAction.Controls.Add(this.rbActionKeep);
            this.gbAction.Controls.Add(this.rbActionMove);
            this.gbAction.Controls.Add(this.rbActionDelete);
            this.gbAction.Name = "gbAction";
            this.gbAction.TabStop = false;
            this.toolTipConfig.SetToolTip(this.gbAction, resources.GetString("gbAction.ToolTip"));
            // 
            // rbActionKeep
            // 
            resources.ApplyResources(this.rbActionKeep, "rbActionKeep");
            this.rbActionKeep.Name = "rbActionKeep";
            this.rbActionKeep.TabStop = true;
            this.toolTipConfig.SetToolTip(this.rbActionKeep, resources.GetString("rbActionKeep.ToolTip"));
            this.rbActionKeep.UseVisualStyleBackColor = true;
            this.rbActionKeep.CheckedChanged += new System.EventHandler(this.rbActionKeep_CheckedChanged);
            // 
            // rbActionMove
            // 
            resources.ApplyResources(this.rbActionMove, "rbActionMove");
            this.rbActionMove.Name = "rbActionMove";
            this.rbActionMove.TabStop = true;
            this.toolTipConfig.SetToolTip(this.rbActionMove, resources.GetString("rbActionMove.ToolTip"));
            this.rbActionMove.UseVisualStyleBackColor = true;
            this.rbActionMove.CheckedChanged += new System.EventHandler(this.rbActionMove_CheckedChanged);
            // 
            // rbActionDelete
            // 
            resources.ApplyResources(this.rbActionDelete, "rbActionDelete");
            this.rbActionDelete.Name = "rbActionDelete";
            this.rbActionDelete.TabStop = true;
            this.toolTipConfig.SetToolTip(this.rbActionDelete, resources.GetString("rbActionDelete.ToolTip"));
            this.rbActionDelete.UseVisualStyleBackColor = true;
            this.rbActionDelete.CheckedChanged += new System.EventHandler(this.rbActionDelete_CheckedChanged);
            // 
            // tbOutputPath
            // 
            resources.ApplyResources(this.tbOutputPath, "tbOutputPath");
            this.tbOutputPath.Name = "tbOutputPath";
            this.toolTipConfig.SetToolTip(this.tbOutputPath, resources.GetString("tbOutputPath.ToolTip"));
            this.tbOutputPath.TextChanged += new System.EventHandler(this.tbOutputPath_TextChanged);
            // 
            // cbAskFolder
            // 
            resources.ApplyResources(this.cbAskFolder, "cbAskFolder");
            this.cbAskFolder.Name = "cbAskFolder";
            this.toolTipConfig.SetToolTip(this.cbAskFolder, resources.GetString("cbAskFolder.ToolTip"));
            this.cbAskFolder.UseVisualStyleBackColor = true;
            this.cbAskFolder.CheckedChanged += new System.EventHandler(this.cbAskFolder_CheckedChanged);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            this.toolTipConfig.SetToolTip(this.label11, resources.GetString("label11.ToolTip"));
            // 
            // btIntermediateFolder
            // 
            resources.ApplyResources(this.btIntermediateFolder, "btIntermediateFolder");
            this.btIntermediateFolder.Name = "btIntermediateFolder";
            this.toolTipConfig.SetToolTip(this.btIntermediateFolder, resources.GetString("btIntermediateFolder.ToolTip"));
            this.btIntermediateFolder.UseVisualStyleBackColor = true;
            this.btIntermediateFolder.Click += new System.EventHandler(this.btIntermediateFolder_Click);
            // 
            // tbIntermediateFolder
            // 
            resources.ApplyResources(this.tbIntermediateFolder, "tbIntermediateFolder");
            this.tbIntermediateFolder.Name = "tbIntermediateFolder";
            this.toolTipConfig.SetToolTip(this.tbIntermediateFolder, resources.GetString("tbIntermediateFolder.ToolTip"));
            this.tbIntermediateFolder.TextChanged += new System.EventHandler(this.tbIntermediateFolder_TextChanged);
            // 
            // FLaunchConfig
            // 
            this.AcceptButton = this.bOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.Controls.Add(this.tabConfig);
            this.Controls.Add(this.bOk);
            this.Controls.Add(this.bCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FLaunchConfig";
            this.toolTipConfig.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FLaunchConfig_FormClosing);
            this.Load += new System.EventHandler(this.FLaunchConfig_Load);
            this.tabConfig.ResumeLayout(false);
            this.tabPrinters.ResumeLayout(false);
            this.tabPrinters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAvailablePlugins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvChainPlugins)).EndInit();
            this.tabFolder.ResumeLayout(false);
            this.tabFolder.PerformLayout();
            this.gbAction.ResumeLayout(false);
            this.gbAction.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.ComboBox cbEDocPrinters;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Button bOk;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbChains;
        private System.Windows.Forms.TabControl tabConfig;
        private System.Windows.Forms.TabPage tabPrinters;
        private System.Windows.Forms.TabPage tabFolder;
        private System.Windows.Forms.Button bOutputPath;
        private System.Windows.Forms.TextBox tbOutputPath;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button bChainDelete;
        private System.Windows.Forms.Button bChainCopy;
        private System.Windows.Forms.Button bChainNew;
        private System.Windows.Forms.Button bRenameChain;
        private System.Windows.Forms.TextBox tbDescription;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DataGridView dgvChainPlugins;
        private System.Windows.Forms.DataGridView dgvAvailablePlugins;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button bPluginAdd;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button bPluginConfigure;
        private System.Windows.Forms.Button bPluginMoveDown;
        private System.Windows.Forms.Button bPluginMoveUp;
        private System.Windows.Forms.Button bPluginRemove;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox cbAskChain;
        private System.Windows.Forms.ToolTip toolTipConfig;
        private System.Windows.Forms.GroupBox gbAction;
        private System.Windows.Forms.RadioButton rbActionKeep;
        private System.Windows.Forms.RadioButton rbActionMove;
        private System.Windows.Forms.RadioButton rbActionDelete;
        private System.Windows.Forms.CheckBox cbAskFolder;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btIntermediateFolder;
        private System.Windows.Forms.TextBox tbIntermediateFolder;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox tbChain;
        private System.Windows.Forms.TextBox tbPrinter;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button btnRefreshPlugins;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPluginName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPluginDescription;
    }
}
