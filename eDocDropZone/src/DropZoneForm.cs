using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using NETCommon;
using Interop.eDocPort;
using System.Xml;
using System.Management;

namespace eDocDropZone
{
    public partial class DropZoneForm : Form
    {

        private DragDropHandler handler;
        private System.Windows.Forms.Timer timerHitTest;

        #region DropTimer Method
        internal System.Windows.Forms.Timer dropTimer = new System.Windows.Forms.Timer();
        #endregion

        public DropZoneForm(MainForm frmClient)
        {
            if (MyUtils.currentPrinter == null) return;

            this.SetStyle(ControlStyles.StandardDoubleClick, true);
            InitializeComponent();

            handler = new DragDropHandler(this, MyUtils.currentPrinter.PluginExtensions.ToArray());
            handler.Drop += new EventHandler<DragDropHandlerEventArgs>(handler_Drop);
        }

        public void SetBusy(bool busy)
        {
            if (busy)
            {
                this.BackgroundImage = Properties.Resources.edoc3_28_RED_PNG;
            }
            else
            {
                this.BackgroundImage = Properties.Resources.edoc3_28_PNG;
            }
            Application.DoEvents();
         }

        void handler_Drop(object sender, DragDropHandlerEventArgs e)
        {
            string[] files = e.Files;
            if (files.Length == 0) return;

            // Files dropped again before the timer fires are added to those waiting.
            MyUtils.dropFiles = MyUtils.dropFiles == null ? files : MyUtils.dropFiles.Concat(files).ToArray();
            dropTimer.Start();
        }

        /// <summary>
        /// Form Onload Event, moves to bottom right corner 20 pixels from the corner and sets up events.
        /// </summary>
        /// <param name="e">Event Arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            int x = SystemInformation.WorkingArea.Right - this.Width-20;
            int y = SystemInformation.WorkingArea.Bottom - this.Height-20;
            StartPosition = FormStartPosition.Manual;
            Location = new System.Drawing.Point(x, y); //move to desktop bottom right corner 20px away

            dropTimer.Interval = 1000;
            dropTimer.Tick += new EventHandler(dropTimer_Tick);
            PrinterChanged += new EventHandler<PrinterChangedArgs>(DropZoneForm_PrinterChanged);
        }

        void DropZoneForm_PrinterChanged(object sender, PrinterChangedArgs e)
        {
            try
            {
                using (FConfig fc = new FConfig(true))
                {
                    int i = -1;
                    foreach (eDocPrinter ePrint in MyUtils.eDocPrinters)
                    {
                        i++;
                        if (!string.IsNullOrEmpty(MyUtils.configParams.currentPrinterReg))
                        {
                            if (ePrint.Name.ToLower() == e.PrinterName.ToLower())
                            {
                                fc.IndexSelectedPrinter = i;
                                break;
                            }
                        }
                    }

                    MyUtils.configParams.SaveReg();
                }
            }
            catch { }
        }

        void dropTimer_Tick(object sender, EventArgs e)
        {
            dropTimer.Stop();
            // Taken before processing, so files dropped meanwhile wait for the next tick.
            string[] files = MyUtils.dropFiles;
            MyUtils.dropFiles = null;
            MyUtils.ProcessFiles(files, false, this.Handle, false, false);
        }

        /// <summary>
        /// Change the opacity of the drop zone on drag over.
        /// </summary>
        /// <param name="drgevent"></param>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            Opacity = 0.8;
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            Opacity = 0.4;
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            Opacity = 0.8;
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            Opacity = 0.4;
        }

        /// <summary>
        /// Change the opacity of the drop zone on mouse over.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Opacity = 0.8;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Opacity = 0.4;
        }

        private bool IsMouseOverWindow()
        {
            return this.Bounds.Contains(Cursor.Position);
        }
        private int hitTestCounter = 0;

        void timerHitTest_Tick(object sender, EventArgs e)
        {
            if (IsMouseOverWindow())
                return;
            if (hitTestCounter++ >= 2)
            {
                try
                {
                    Opacity = 0.4;
                }
                catch { }
            }
        }

        public event EventHandler<PrinterChangedArgs> PrinterChanged = null;

        #region Load/Position
        private void DropZoneForm_LocationChanged(object sender, EventArgs e)
        {
            MyUtils.SaveRegCoordsSize("DropZone", this.Left, this.Top, this.Width, this.Height);
        }

        private void DropZoneForm_SizeChanged(object sender, EventArgs e)
        {
            MyUtils.SaveRegCoordsSize("DropZone", this.Left, this.Top, this.Width, this.Height);
        }


        #endregion

        #region Context Menu Form and Methods
        System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.ContextMenuStrip ctxTrayDropZone;
        private System.Windows.Forms.ToolStripMenuItem mnuMonitorizeFolder;
        private System.Windows.Forms.ToolStripMenuItem mnuShowDropZone;
        private System.Windows.Forms.ToolStripMenuItem mnuEnableFileQueue;
        private System.Windows.Forms.ToolStripMenuItem mnuShowFileQueue;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuConfig;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuInfo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuExit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuAskOptions;

        private void DropZoneForm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            MyUtils.ShowConfig(true, false, false, false);
        }

        private void mnuConfig_Click(object sender, EventArgs e)
        {
            MyUtils.ShowConfig(true, false, false, false);
        }

        private void mnuInfo_Click(object sender, EventArgs e)
        {
            if (!MyUtils.infoDisplayed)
            {
                using (AboutFrm af = new AboutFrm())
                {
                    af.ShowDialog();
                }
            }
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            if (MyUtils.mainForm != null)
            {
                MyUtils.mainForm.ExitApplication();
            }
        }
        #endregion

        #region Context Menu Load
        private string GetEsfxFolder()
        {
            string ret = "";
            Port port = null;
            try
            {
                port = new Port();
            }
            catch { }
            try
            {
                port = new Port();
                if (port != null)
                {
                    LayoutPage lp = port.GetLayoutPage(MyUtils.currentPrinter.Name);

                    if (lp != null)
                    {
                        lp.ReadSettings();
                        ret = lp.esfFolder;
                    }
                }
            }
            catch { }
            return ret;
        }

        public void SetPrinters()
        {
            try
            {
                if (mnuPrinters.DropDownItems != null)
                {
                    while (mnuPrinters.DropDownItems.Count > 0)
                    {
                        mnuPrinters.DropDownItems.RemoveAt(0);
                    }
                }

                if (MyUtils.currentPrinter != null)
                {
                    if (MyUtils.eDocPrinters != null)
                    {
                        foreach (eDocPrinter ePrint in MyUtils.eDocPrinters)
                        {
                            if (ePrint.Name.Length > 0)
                            {
                                ToolStripMenuItem tmpItem = new ToolStripMenuItem();
                                tmpItem.Text = ePrint.Name;

                                if (MyUtils.configParams.currentPrinterReg.Length != 0)
                                {
                                    if (ePrint.Name.ToLower() == MyUtils.configParams.currentPrinterReg.ToLower())
                                    {
                                        tmpItem.Checked = true;
                                    }
                                }

                                mnuPrinters.DropDownItems.Add(tmpItem);

                            }
                        }
                    }
                }
            }
            catch { }
        }


        public void ShowEsfx()
        {
            if (mnuEsfx.DropDownItems != null)
            {
                while (mnuEsfx.DropDownItems.Count > 0)
                {
                    mnuEsfx.DropDownItems.RemoveAt(0);
                }
            }

            if (MyUtils.currentPrinter == null)
                return;
                
                MyUtils.currentPrinter.esfxList.ReadRegCurrentEsfx();

                try
                {
                    bool bFound = false;
                    foreach (ESFXFile esfxFile in MyUtils.currentPrinter.esfxList.ESFXFiles)
                    {
                        if (File.Exists(esfxFile.FilePath))
                        {
                            ToolStripMenuItem tmiEsfxFile = new ToolStripMenuItem();
                            tmiEsfxFile.Text = esfxFile.FileName;
                            if (MyUtils.currentPrinter.esfxList.CurrentEsfx.Length > 0)
                            {
                                if (esfxFile.FileName.ToLower() == MyUtils.currentPrinter.esfxList.CurrentEsfx.ToLower())
                                {
                                    tmiEsfxFile.Checked = true;
                                    bFound = true;
                                }
                            }
                            mnuEsfx.DropDownItems.Add(tmiEsfxFile);
                        }
                    }
                    if (!bFound)
                    {
                        if (mnuEsfx.DropDownItems.Count>0)
                        {
                            ToolStripMenuItem tmi = (ToolStripMenuItem)mnuEsfx.DropDownItems[0];
                            MyUtils.currentPrinter.esfxList.CurrentEsfx = tmi.Text;
                            tmi.Checked = true;
                        }
                        else
                        {
                            MyUtils.currentPrinter.esfxList.CurrentEsfx = "";
                        }

                        try
                        {
                            MyUtils.currentPrinter.esfxList.WriteRegCurrentEsfx();
                        }
                        catch
                        {
                        }
                    }
                }
                catch { }
        }

        public void SetChains()
        {
                try
                {
                    if (mnuChains.DropDownItems != null)
                    {
                        while (mnuChains.DropDownItems.Count > 0)
                        {
                            mnuChains.DropDownItems.RemoveAt(0);
                        }
                    }

                    if (MyUtils.currentPrinter != null)
                    {
                        if (MyUtils.currentPrinter.Chains != null)
                        {
                            foreach (eDocChain eChain in MyUtils.currentPrinter.Chains)
                            {
                                if (!string.IsNullOrEmpty(eChain.Name))
                                {
                                    ToolStripMenuItem tmiChain = new ToolStripMenuItem();
                                    tmiChain.Text = eChain.Name;
                                    tmiChain.Tag = eChain;

                                    if (MyUtils.currentPrinter.CurrentChain != null)
                                    {
                                        if (eChain.ID.ToLower() == MyUtils.currentPrinter.CurrentChain.ID.ToLower())
                                        {
                                            tmiChain.Checked = true;
                                        }
                                    }

                                    mnuChains.DropDownItems.Add(tmiChain);
                                }
                            }
                        }
                    }
                }
                catch { }
        }
        #endregion

        protected virtual void OnPrinterChangedEvent(PrinterChangedArgs e)
        {
            try
            {
                EventHandler<PrinterChangedArgs> handler = PrinterChanged;
                if (handler != null) handler(this, e);
            }
            catch { }
        }

        #region Context Menu User action

        private void mnuPrinters_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                OnPrinterChangedEvent(new PrinterChangedArgs() { PrinterName = e.ClickedItem.Text });
            }
            catch { }
        }

        private void PrepareESFX(string esfxPath)
        {
            if (!File.Exists(esfxPath)) return;

            Port port = new Port();
            string esfxData = port.ReadXmlFromFile(esfxPath);

            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(esfxPath);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

            XmlElement xe = doc.DocumentElement;

            XmlNodeList nl = xe.ChildNodes;
            if (nl == null)
                return;

            foreach (XmlNode xn in nl)
            {
                bool bEnabled = false;
                bool bWait = false;
                bool bType = false;
                bool bProcess = false;
                bool bCmdLine = false;
                bool bEvents = false;

                if (xn.Name.ToLower() == "Action".ToLower())
                {
                    XmlAttributeCollection aa = xn.Attributes;
                    foreach (XmlAttribute a in aa)
                    {
                        if (a.Name.ToLower() == "Enabled".ToLower()) bEnabled = true;
                        if (a.Name.ToLower() == "Wait".ToLower()) bWait = true;
                        if (a.Name.ToLower() == "Type".ToLower()) bType = true;
                        if (a.Name.ToLower() == "Process".ToLower()) bProcess = true;
                        if (a.Name.ToLower() == "CmdLine".ToLower()) bCmdLine = true;
                        if (a.Name.ToLower() == "Events".ToLower()) bEvents = true;
#if DEBUG
                        Debug.Write(a.Name + " = " + a.Value + "\r\n");
#endif
                    }
                    {
                        ActionSettings acsInfo = new ActionSettings();
                        acsInfo.ReadInfoSettings(MyUtils.currentPrinter.Name);
                        if (!bCmdLine)
                        {
                            XmlAttribute xa = doc.CreateAttribute("CmdLine");
                            xa.Value = acsInfo.sCommandLine;
                            xn.Attributes.Append(xa);
                        }

                        if (!bEnabled)
                        {
                            XmlAttribute xa = doc.CreateAttribute("Enabled");
                            xa.Value = acsInfo.bEnableAction ? "1" : "0";
                            xn.Attributes.Append(xa);
                        }

                        if (!bType)
                        {
                            XmlAttribute xa = doc.CreateAttribute("Type");
                            xa.Value = ((acsInfo.actionType == actionTypeEx.actionInfo || acsInfo.actionType == actionTypeEx.actionViewer) ? (int)acsInfo.actionType : (int)actionTypeEx.actionProcess).ToString();
                            xn.Attributes.Append(xa);
                        }

                        if (!bProcess)
                        {
                            XmlAttribute xa = doc.CreateAttribute("Process");
                            xa.Value = acsInfo.sProcess;
                            xn.Attributes.Append(xa);
                        }
                    }
                }

                if (xn.Name.ToLower() == "Plugins".ToLower())
                {
                    XmlAttributeCollection aa = xn.Attributes;
                    foreach (XmlAttribute a in aa)
                    {
                        Debug.Print(a.Name + "=" + a.Value + "\r\n");
                    }
                }

            }
        }

        private void AddAttribute(XmlElement xe, string name, string value)
        {
            XmlAttribute xa = xe.Attributes[name];
            if (xa == null)
            {
                xa = xe.OwnerDocument.CreateAttribute(name);
                xe.Attributes.Append(xa);
            }
            xa.Value = value;
        }

        private string GetAttributeValue(XmlElement xe, string name, string def)
        {
            if (xe.HasAttribute(name))
            {
                def = xe.Attributes[name].Value;
            }
            return def;
        }

        private void mnuEsfx_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (MyUtils.currentPrinter != null)
            {
                string sEsfx = e.ClickedItem.Text;
                if (!string.IsNullOrEmpty(sEsfx))
                {
                    string sPrevEsfx = MyUtils.currentPrinter.esfxList.CurrentEsfx;
                    MyUtils.currentPrinter.esfxList.CurrentEsfx = sEsfx;
                    MyUtils.currentPrinter.esfxList.WriteRegCurrentEsfx();

                    try
                    {
                        string sEsfxChainPath = Path.Combine(GetEsfxFolder(), sEsfx + ".esfx");
                        Port port = new Port();

                        if (File.Exists(sEsfxChainPath))
                        {
                            string data = port.ReadXmlFromFile(sEsfxChainPath);
                            if (data.Length > 0)
                            {
                                string strPreLeft = "<eDocPrintPro Printer=";
                                string ename = port.GetPrinterNameFromXmlString(data);
                                string left = strPreLeft + "\"" + ename + "\"";
                                string right = strPreLeft + "\"" +MyUtils.currentPrinter.Name + "\"";
                                data = data.Replace(left, right);

                                ChainsManager chainMan = port.GetChainsManager(MyUtils.currentPrinter.Name);
                                chainMan.ReadSettings();

                                port.ApplyXmlString(data);

                                chainMan.ReadSettings();
                                string tchain = port.ReadXmlFromFile(sEsfxChainPath);
                                string currchain = chainMan.currentChain;

                                if (!MyUtils.currentPrinter.AskChain)
                                {
                                    foreach (ToolStripMenuItem ts in mnuChains.DropDownItems)
                                    {
                                        if (ts.ToString() == currchain)
                                        {
                                            ts.Checked = true;
                                            eDocChain eChain = (eDocChain)ts.Tag;
                                            if (eChain != null)
                                            {
                                                MyUtils.currentPrinter.CurrentChain = eChain;
                                                MyUtils.currentPrinter.WriteCurrentChain();
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Not applied: the previous template stays the current one.
                        MyUtils.currentPrinter.esfxList.CurrentEsfx = sPrevEsfx;
                        MyUtils.currentPrinter.esfxList.WriteRegCurrentEsfx();
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }

        private void mnuChains_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (MyUtils.currentPrinter != null)
            {
                eDocChain eChain = (eDocChain)e.ClickedItem.Tag;
                if (eChain != null)
                {
                    MyUtils.currentPrinter.CurrentChain = eChain;
                    MyUtils.currentPrinter.WriteCurrentChain();
                }
            }
        }
        #endregion

        private void mnuMonitorizeFolder_CheckedChanged(object sender, EventArgs e)
        {
            if (MyUtils.currentPrinter != null)
            {
                if (MyUtils.currentPrinter.CurrentChain != null)
                {
                    MyUtils.currentPrinter.CurrentChain.MonitorFolder = mnuMonitorizeFolder.Checked;
                    MyUtils.currentPrinter.CurrentChain.SaveRegMonitorFolder();
                }
            }

            if (MyUtils.mainForm != null)
            {
                MyUtils.mainForm.StartStopMonitorFolder();
            }
        }


        #region Context Menu functions
        private void ctxTrayDropZone_Opening(object sender, CancelEventArgs e)
        {
            eDocChain eChain = MyUtils.GetCurrentChain();
            bool enable = !MyUtils.queueForm.CanFocus;

            if (eChain != null)
            {
                if (eChain.ID.ToLower() != MyUtils.currentPrinter.CurrentChain.ID.ToLower())
                {
                    MyUtils.currentPrinter.CurrentChain = eChain;
                }
                mnuMonitorizeFolder.Checked = eChain.MonitorFolder;
            }

            mnuPrinters.Enabled = enable;
            mnuEsfx.Enabled = enable;
            mnuChains.Enabled = enable;
            mnuAskChain.Enabled = enable;
            mnuAskOptions.Enabled = enable;
            mnuMonitorizeFolder.Enabled = enable;
            mnuEnableFileQueue.Enabled = enable;
            mnuShowDropZone.Enabled = enable;
            mnuShowFileQueue.Enabled = enable && MyUtils.HasAvailablePlugins(false);
            mnuConfig.Enabled = enable;
            mnuInfo.Enabled = enable;

            mnuShowDropZone.Checked = MyUtils.configParams.showDropZone;
            mnuEnableFileQueue.Checked = MyUtils.configParams.enableFileQueue;
            mnuAskOptions.Checked = MyUtils.configParams.askOptions;
            mnuAskChain.Checked = MyUtils.currentPrinter.AskChain;

            mnuChains.Enabled = enable && MyUtils.currentPrinter.EnablePlugin;

            SetPrinters();
            ShowEsfx();
            SetChains();
            e.Cancel = false;
        }

        private void mnuAskOptions_CheckedChanged(object sender, EventArgs e)
        {
            MyUtils.configParams.askOptions = mnuAskOptions.Checked;
        }

        private void mnuShowDropZone_CheckedChanged(object sender, EventArgs e)
        {
            MyUtils.configParams.showDropZone = mnuShowDropZone.Checked;
            MyUtils.SetShowDropZone();
        }

        private void mnuEnableFileQueue_CheckedChanged(object sender, EventArgs e)
        {
            MyUtils.configParams.enableFileQueue = mnuEnableFileQueue.Checked;
        }

        private void mnuAskChain_CheckedChanged(object sender, EventArgs e)
        {
            MyUtils.currentPrinter.AskChain = mnuAskChain.Checked;
            MyUtils.currentPrinter.WriteAskChain();
        }

        private void mnuShowFileQueue_Click(object sender, EventArgs e)
        {
            MyUtils.ShowFileQueue();
        }
        #endregion

        private void DropZoneForm_MouseHover(object sender, EventArgs e)
        {
            string s = "";
            if (MyUtils.currentPrinter != null)
            {
                s = s
                    + (!string.IsNullOrEmpty(MyUtils.currentPrinter.Name) ? Properties.Resources.printer + ": " + MyUtils.currentPrinter.Name + "\r\n" : "")
                    + (!string.IsNullOrEmpty(MyUtils.currentPrinter.esfxList.CurrentEsfx) ? Properties.Resources.printerSettings + ": " + MyUtils.currentPrinter.esfxList.CurrentEsfx + "\r\n" : "")
                    + (MyUtils.currentPrinter.CurrentChain != null && !string.IsNullOrEmpty(MyUtils.currentPrinter.CurrentChain.Name) ? Properties.Resources.chain + ": " + MyUtils.currentPrinter.CurrentChain.Name : "");
            }
            if (s.Length > 0)
            {
                toolTipForMouseHover.SetToolTip(this, s);
            }
        }


    }
}
