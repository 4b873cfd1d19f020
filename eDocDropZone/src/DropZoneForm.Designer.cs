namespace eDocDropZone
{
    partial class DropZoneForm
    {
        private System.Windows.Forms.ToolStripMenuItem mnuChains;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem mnuAskChain;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnuPrinters;
        private System.Windows.Forms.ToolStripMenuItem mnuEsfx;
        private System.Windows.Forms.ToolTip toolTipForMouseHover;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DropZoneForm));
            this.timerHitTest = new System.Windows.Forms.Timer(this.components);
            this.ctxTrayDropZone = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuPrinters = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEsfx = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuChains = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAskChain = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAskOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMonitorizeFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEnableFileQueue = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuShowDropZone = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowFileQueue = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipForMouseHover = new System.Windows.Forms.ToolTip(this.components);
            this.ctxTrayDropZone.SuspendLayout();
            this.SuspendLayout();
            // 
            // timerHitTest
            // 
            this.timerHitTest.Enabled = true;
            this.timerHitTest.Tick += new System.EventHandler(this.timerHitTest_Tick);
            // 
            // ctxTrayDropZone
            // 
            resources.ApplyResources(this.ctxTrayDropZone, "ctxTrayDropZone");
            this.ctxTrayDropZone.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuPrinters,
            this.mnuEsfx,
            this.mnuChains,
            this.toolStripSeparator5,
            this.mnuAskChain,
            this.mnuAskOptions,
            this.toolStripSeparator4,
            this.mnuMonitorizeFolder,
            this.mnuEnableFileQueue,
            this.toolStripMenuItem1,
            this.mnuShowDropZone,
            this.mnuShowFileQueue,
            this.toolStripSeparator1,
            this.mnuConfig,
            this.toolStripSeparator2,
            this.mnuInfo,
            this.toolStripSeparator3,
            this.mnuExit});
            this.ctxTrayDropZone.Name = "ctxTray";
            this.toolTipForMouseHover.SetToolTip(this.ctxTrayDropZone, resources.GetString("ctxTrayDropZone.ToolTip"));
            this.ctxTrayDropZone.Opening += new System.ComponentModel.CancelEventHandler(this.ctxTrayDropZone_Opening);
            // 
            // mnuPrinters
            // 
            resources.ApplyResources(this.mnuPrinters, "mnuPrinters");
            this.mnuPrinters.Name = "mnuPrinters";
            this.mnuPrinters.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mnuPrinters_DropDownItemClicked);
            // 
            // mnuEsfx
            // 
            resources.ApplyResources(this.mnuEsfx, "mnuEsfx");
            this.mnuEsfx.Name = "mnuEsfx";
            this.mnuEsfx.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mnuEsfx_DropDownItemClicked);
            // 
            // mnuChains
            // 
            resources.ApplyResources(this.mnuChains, "mnuChains");
            this.mnuChains.Name = "mnuChains";
            this.mnuChains.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mnuChains_DropDownItemClicked);
            // 
            // toolStripSeparator5
            // 
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // mnuAskChain
            // 
            resources.ApplyResources(this.mnuAskChain, "mnuAskChain");
            this.mnuAskChain.CheckOnClick = true;
            this.mnuAskChain.Name = "mnuAskChain";
            this.mnuAskChain.CheckedChanged += new System.EventHandler(this.mnuAskChain_CheckedChanged);
            // 
            // mnuAskOptions
            // 
            resources.ApplyResources(this.mnuAskOptions, "mnuAskOptions");
            this.mnuAskOptions.CheckOnClick = true;
            this.mnuAskOptions.Name = "mnuAskOptions";
            this.mnuAskOptions.CheckedChanged += new System.EventHandler(this.mnuAskOptions_CheckedChanged);
            // 
            // toolStripSeparator4
            // 
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // mnuMonitorizeFolder
            // 
            resources.ApplyResources(this.mnuMonitorizeFolder, "mnuMonitorizeFolder");
            this.mnuMonitorizeFolder.CheckOnClick = true;
            this.mnuMonitorizeFolder.Name = "mnuMonitorizeFolder";
            this.mnuMonitorizeFolder.CheckedChanged += new System.EventHandler(this.mnuMonitorizeFolder_CheckedChanged);
            // 
            // mnuEnableFileQueue
            // 
            resources.ApplyResources(this.mnuEnableFileQueue, "mnuEnableFileQueue");
            this.mnuEnableFileQueue.CheckOnClick = true;
            this.mnuEnableFileQueue.Name = "mnuEnableFileQueue";
            this.mnuEnableFileQueue.CheckedChanged += new System.EventHandler(this.mnuEnableFileQueue_CheckedChanged);
            // 
            // toolStripMenuItem1
            // 
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            // 
            // mnuShowDropZone
            // 
            resources.ApplyResources(this.mnuShowDropZone, "mnuShowDropZone");
            this.mnuShowDropZone.CheckOnClick = true;
            this.mnuShowDropZone.Name = "mnuShowDropZone";
            this.mnuShowDropZone.CheckedChanged += new System.EventHandler(this.mnuShowDropZone_CheckedChanged);
            // 
            // mnuShowFileQueue
            // 
            resources.ApplyResources(this.mnuShowFileQueue, "mnuShowFileQueue");
            this.mnuShowFileQueue.Name = "mnuShowFileQueue";
            this.mnuShowFileQueue.Click += new System.EventHandler(this.mnuShowFileQueue_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // mnuConfig
            // 
            resources.ApplyResources(this.mnuConfig, "mnuConfig");
            this.mnuConfig.Name = "mnuConfig";
            this.mnuConfig.Click += new System.EventHandler(this.mnuConfig_Click);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // mnuInfo
            // 
            resources.ApplyResources(this.mnuInfo, "mnuInfo");
            this.mnuInfo.Name = "mnuInfo";
            this.mnuInfo.Click += new System.EventHandler(this.mnuInfo_Click);
            // 
            // toolStripSeparator3
            // 
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // mnuExit
            // 
            resources.ApplyResources(this.mnuExit, "mnuExit");
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // DropZoneForm
            // 
            resources.ApplyResources(this, "$this");
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::eDocDropZone.Properties.Resources.edoc3_28_PNG;
            this.ContextMenuStrip = this.ctxTrayDropZone;
            this.ControlBox = false;
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DropZoneForm";
            this.Opacity = 0.8;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.toolTipForMouseHover.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.LocationChanged += new System.EventHandler(this.DropZoneForm_LocationChanged);
            this.SizeChanged += new System.EventHandler(this.DropZoneForm_SizeChanged);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DropZoneForm_MouseDoubleClick);
            this.MouseHover += new System.EventHandler(this.DropZoneForm_MouseHover);
            this.ctxTrayDropZone.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
