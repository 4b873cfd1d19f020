/*
 * Runs a hidden window that owns the tray icon and its context menu, through which the program is
 * driven. Each time the menu opens, ctxTray_Opening sets the check states from the shared MyUtils
 * settings and rebuilds the printer, template and chain submenus. Clicks on those submenus write
 * the choice back to the current printer and its stored settings. A one-second timer drives
 * monitored-folder passes: each tick stops the timer, processes and deletes the PDFs in the
 * current chain's folder, and the pass restarts the timer while monitoring stays on. MainForm_Load
 * creates the shared queue form that the menu and the exit path use, and after it runs the form no
 * longer becomes visible.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using Microsoft.Win32;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Interop.eDocPort;
using NETCommon.UI;
using eDocDropZone.Properties;
using System.Runtime.InteropServices;

namespace eDocDropZone
{
    /// <summary>
    /// Represents the main form.
    /// </summary>
    public class MainForm : Form
    {
        #region Private fields

        /// <summary>
        /// Tray icon whose context menu is ctxTray; SetBusy swaps its icon and a double-click goes
        /// through mnuConfig.
        /// </summary>
        private TrayIcon trayIcon;
        private ContextMenuStrip ctxTray;
        private ToolStripMenuItem mnuShowDropZone;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem mnuExit;
        private ToolStripMenuItem mnuEnableFileQueue;
        private ToolStripMenuItem mnuShowFileQueue;
        private System.Windows.Forms.ToolStripMenuItem mnuConfig;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuInfo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuMonitorizeFolder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuAskOptions;
        /// <summary>
        /// Chain submenu; each item's Tag holds its eDocChain, which the chain and template click
        /// handlers read back.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mnuChains;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem mnuAskChain;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        /// <summary>
        /// Printer and template submenus, emptied and refilled by SetPrinters and SetEsfx on each
        /// menu opening.
        /// </summary>
        private ToolStripMenuItem mnuPrinters;
        private ToolStripMenuItem mnuEsfx;

        /// <summary>
        /// SetVisibleCore passes show requests through while this is true; MainForm_Load clears it,
        /// and from then on the form stays hidden.
        /// </summary>
        bool setVisible = true;
        /// <summary>
        /// True while a monitored-folder pass runs, so a tick that fires before the pass ends does
        /// not start a second one.
        /// </summary>
        bool processingMonitor = false;
        /// <summary>
        /// Ticks on the UI thread every 1000 ms once started; stopped at each tick and restarted at
        /// the end of a completed pass.
        /// </summary>
        internal System.Windows.Forms.Timer monitorizeFolderTimer = new System.Windows.Forms.Timer();

        private System.ComponentModel.IContainer components = null;

        #region Events

        /// <summary>
        /// Raised through OnPrinterChangedEvent when a printer submenu item is clicked; OnLoad
        /// attaches MainForm_PrinterChanged.
        /// </summary>
        public event EventHandler<PrinterChangedArgs> PrinterChanged = null;

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// A new instance of <see cref="MainForm"/>.
        /// </summary>
        public MainForm()
        {
            // Must run first, because UpdateIcon and the timer setup below use the fields it
            // creates.
            InitializeComponent();

            // Off-screen with zero size, so the brief first show before MainForm_Load hides the
            // form puts nothing in view.
            Location = new Point(-200, -100);
            Size = new Size(0, 0);

            UpdateIcon();

            monitorizeFolderTimer.Interval = 1000;
            monitorizeFolderTimer.Tick += new EventHandler(monitorizeFolderTimer_Tick);

            // Monitoring starts at construction only when a current printer has a current chain
            // with MonitorFolder set.
            if (MyUtils.currentPrinter != null)
            {
                if (MyUtils.currentPrinter.CurrentChain != null)
                {
                    if (MyUtils.currentPrinter.CurrentChain.MonitorFolder)
                    {
                        monitorizeFolderTimer.Start();
                    }
                }
            }

            System.Reflection.Assembly epuckLib = System.Reflection.Assembly.Load("eDocDropZone");
            string ver1 = epuckLib.FullName;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// base.OnLoad raises Load, so MainForm_Load runs before the printer handler is attached.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            PrinterChanged += new EventHandler<PrinterChangedArgs>(MainForm_PrinterChanged);
        }

        /// <summary>
        /// Builds an FConfig(true) without showing it, sets its selected printer index to the
        /// clicked printer, then saves the configuration. What the selection changes lies with
        /// FConfig. Any exception is ignored.
        /// </summary>
        void MainForm_PrinterChanged(object sender, PrinterChangedArgs e)
        {
            try
            {
                using (FConfig frm = new FConfig(true))
                {
                    // The index is incremented before the match test, so at the match it points at
                    // the matched printer, which is selected. With no match the selection stays.
                    int index = -1;
                    foreach (eDocPrinter printer in MyUtils.eDocPrinters)
                    {
                        index++;

                        // The name test runs only while a stored printer name exists; with an
                        // empty one no index is set.
                        if (MyUtils.configParams.currentPrinterReg.Length > 0)
                        {
                            if (printer.Name.ToLower() == e.PrinterName.ToLower())
                            {
                                frm.IndexSelectedPrinter = index;
                                break;
                            }
                        }
                    }

                    // Saved whether or not a matching printer was found.
                    MyUtils.configParams.SaveReg();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Red icon while busy, blue when idle.
        /// </summary>
        public void SetBusy(bool busy)
        {
            if (busy)
            {
                this.trayIcon.Icon = Resources.edoc3_28_icoRED;
            }
            else
            {
                this.trayIcon.Icon = Resources.edoc3_28_icoBLUE;
            }

            // Pumps pending messages so the new icon is drawn while the caller holds the UI
            // thread; timer ticks and menu clicks can run inside this call.
            Application.DoEvents();
        }

        /// <summary>
        /// Stopping first keeps ticks from piling up while the pass runs; ProcessMonitorizedFolder
        /// restarts the timer when it completes.
        /// </summary>
        private void monitorizeFolderTimer_Tick(object sender, EventArgs e)
        {
            monitorizeFolderTimer.Stop();
            if (!processingMonitor)
            {
                processingMonitor = true;
                // An error in the pass leaves the timer stopped, as the pass's early returns do,
                // but not the guard, so StartStopMonitorFolder resumes monitoring.
                try
                {
                    ProcessMonitorizedFolder();
                }
                finally
                {
                    processingMonitor = false;
                }
            }
        }
        /// <summary>
        /// Stops the timer without changing the chain's MonitorFolder setting, so
        /// StartStopMonitorFolder can restart it.
        /// </summary>
        public void ForceStopMonitorFolder()
        {
            this.monitorizeFolderTimer.Stop();
        }
        /// <summary>
        /// Starts the monitor folder.
        /// </summary>
        public void StartStopMonitorFolder()
        {
            // With no current printer or chain the timer keeps whatever state it has.
            if (MyUtils.currentPrinter != null)
            {
                if (MyUtils.currentPrinter.CurrentChain != null)
                {
                    if (MyUtils.currentPrinter.CurrentChain.MonitorFolder)
                    {
                        monitorizeFolderTimer.Start();
                    }
                    else
                    {
                        monitorizeFolderTimer.Stop();
                    }
                }
            }
        }
        /// <summary>
        /// Returns the template folder of the current printer, or an empty string on any failure,
        /// including a null current printer.
        /// </summary>
        string GetEsfxFolder()
        {
            string folder = "";

            // WARNING: Port could be invalido if it's not exists the Virtual Printer called in that GUID (and MSI not installed yet).
            // This first instance is created and never used. Creation failures are ignored.
            Port port1 = null;
            try
            {
                port1 = new Port();
            }
            catch
            {
            }

            // WARNING: Port could be invalido if it's not exists the Virtual Printer called in that GUID.
            Port port = null;
            try
            {
                port = new Port();
                if (port != null)
                {
                    // The current printer's layout page holds the template folder. An empty
                    // string is returned when the port or page is unavailable.
                    LayoutPage page = port.GetLayoutPage(MyUtils.currentPrinter.Name);
                    if (page != null)
                    {
                        page.ReadSettings();
                        folder = page.esfFolder;
                    }
                }
            }
            catch
            {
            }
            return folder;
        }

        /// <summary>
        /// Gets a list of <see cref="eDocPrinter"/> profiles where the plugin is enabled.
        /// </summary>
        public void SetPrinters()
        {
            // Any exception leaves the submenu as far as it was filled.
            try
            {
                if (mnuPrinters.DropDownItems != null)
                {
                    while (mnuPrinters.DropDownItems.Count > 0)
                    {
                        // Clears chains menu
                        mnuPrinters.DropDownItems.RemoveAt(0);
                    }
                }
                // Nothing is listed without a current printer, even when printers exist.
                if (MyUtils.currentPrinter != null)
                {
                    if (MyUtils.eDocPrinters != null)
                    {
                        foreach (eDocPrinter printer in MyUtils.eDocPrinters)
                        {
                            if (printer.Name.Length > 0)
                            {
                                // Adds printers
                                ToolStripMenuItem item = new ToolStripMenuItem();
                                item.Text = printer.Name;
                                // The stored printer name is compared case-insensitively; for
                                // example "PDF Printer" checks an item named "pdf printer".
                                if (MyUtils.configParams.currentPrinterReg.Length > 0)
                                {
                                    if (printer.Name.ToLower() == MyUtils.configParams.currentPrinterReg.ToLower())
                                    {
                                        item.Checked = true;
                                    }
                                }
                                mnuPrinters.DropDownItems.Add(item);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Rebuilds the template submenu from the current printer's template list; only templates
        /// whose file exists are listed.
        /// </summary>
        public void SetEsfx()
        {
            if (mnuEsfx.DropDownItems != null)
            {
                while (mnuEsfx.DropDownItems.Count > 0)
                {
                    // Clears chains menu
                    mnuEsfx.DropDownItems.RemoveAt(0);
                }
            }
            if (MyUtils.currentPrinter == null)
                return;
            string currentEsfx = MyUtils.currentPrinter.esfxList.CurrentEsfx;
            try
            {
                foreach (ESFXFile esfFile in MyUtils.currentPrinter.esfxList.ESFXFiles)
                {
                    if (System.IO.File.Exists(esfFile.FilePath))
                    {
                        ToolStripMenuItem item = new ToolStripMenuItem();
                        item.Text = esfFile.FileName;
                        // The current template is checked by a case-insensitive match of file
                        // names.
                        if (MyUtils.currentPrinter.esfxList.CurrentEsfx.Length > 0)
                        {
                            if (esfFile.FileName.ToLower() == MyUtils.currentPrinter.esfxList.CurrentEsfx.ToLower())
                            {
                                item.Checked = true;
                            }
                        }
                        mnuEsfx.DropDownItems.Add(item);
                    }
                }

                // With no current template, the first listed one becomes current in memory only,
                // as nothing is written to the registry here. With no listed templates the index
                // throws, and the catch leaves the menu empty and the selection unchanged.
                if (MyUtils.currentPrinter.esfxList.CurrentEsfx.Length == 0)
                {
                    mnuEsfx.DropDownItems[0].Select();
                    MyUtils.currentPrinter.esfxList.CurrentEsfx = mnuEsfx.DropDownItems[0].Text;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Gets a list of <see cref="eDocChain"/> profiles.
        /// </summary>
        public void SetChains()
        {
            // Rebuilds the chain submenu; unlike the other two rebuilds it has no exception
            // handling.
            if (mnuChains.DropDownItems != null)
            {
                while (mnuChains.DropDownItems.Count > 0)
                {
                    // Clears chains menu
                    mnuChains.DropDownItems.RemoveAt(0);
                }
            }
            if (MyUtils.currentPrinter != null)
            {
                if (MyUtils.currentPrinter.Chains != null)
                {
                    foreach (eDocChain chain in MyUtils.currentPrinter.Chains)
                    {
                        if (chain.Name.Length > 0)
                        {
                            // Adds chains
                            ToolStripMenuItem item = new ToolStripMenuItem();
                            item.Text = chain.Name;
                            // The click handlers read the chain back from this Tag.
                            item.Tag = chain;
                            // Matched by ID, case-insensitively, not by display name.
                            if (MyUtils.currentPrinter.CurrentChain != null && chain.ID.ToLower() == MyUtils.currentPrinter.CurrentChain.ID.ToLower())
                            {
                                item.Checked = true;
                            }
                            mnuChains.DropDownItems.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Changes the form associated with <see cref="trayIcon"/> (Causes a trayIcon refresh).
        /// </summary>
        private void UpdateIcon()
        {
            // Replaces the tooltip text set in InitializeComponent with the resource title.
            this.trayIcon.Text = Properties.Resources.pluginTitle;
        }
        /// <summary>
        /// Exits the application.
        /// </summary>
        private void mnuExit_Click(object sender, EventArgs e)
        {
            ExitApplication();
        }

        /// <summary>
        /// Exits the application.
        /// </summary>
        public void ExitApplication()
        {
            // The queue form and drop zone (when shown) are closed before the main form.
            MyUtils.queueForm.Close();
            MyUtils.dropZoneForm?.Close();

            // After the main form closes, the tray icon is disposed so it leaves the notification
            // area, and Application.Exit ends the message loop; errors in either step are ignored.
            this.Close();
            try
            {
                trayIcon.Dispose();
            }
            catch
            {
            }

            try
            {
                Application.Exit();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Shows the <see cref="FConfig"/> form when use doubleclick the Tray icon.
        /// </summary>
        private void trayIcon_DoubleClick(object sender, EventArgs e)
        {
            // Raises mnuConfig's Click, so a double-click and the menu item share one path.
            mnuConfig.PerformClick();
        }
        /// <summary>
        /// Shows or hides the drop zone form of the plugin.
        /// </summary>
        private void mnuShowDropZone_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already toggled the item when Click fires, so Checked holds the new
            // state.
            MyUtils.configParams.showDropZone = mnuShowDropZone.Checked;
            MyUtils.SetShowDropZone();
        }
        /// <summary>
        /// Enables or disables the file queue system.
        /// </summary>
        private void mnuEnableFileQueue_Click(object sender, EventArgs e)
        {
            // Only the setting is stored; nothing else reacts here.
            MyUtils.configParams.enableFileQueue = mnuEnableFileQueue.Checked;
        }
        /// <summary>
        /// On a closeQueue notice the file queue is turned off, but only while a drop zone form
        /// exists.
        /// </summary>
        private void main_OtherEvent(object sender, OtherEventArgs args)
        {
            if (args.Type == OtherEventArgs.EventType.closeQueue)
            {
                if (MyUtils.dropZoneForm != null)
                {
                    MyUtils.configParams.enableFileQueue = false;
                }
            }
        }
        private void mnuConfig_Click(object sender, EventArgs e)
        {
            MyUtils.ShowConfig(true, false, false, false);
        }
        /// <summary>
        /// Lists the files in the folder whose extension matches one of the current printer's
        /// plugin extensions, case-insensitively; for example "pdf" matches "Scan.PDF". A missing
        /// folder makes Directory.GetFiles throw.
        /// </summary>
        List<string> GetFiles(string folder)
        {
            List<string> files = new List<string>();
            foreach (string file in Directory.GetFiles(folder))
            {
                foreach (string ext in MyUtils.currentPrinter.PluginExtensions)
                {
                    if (("." + ext.ToLower()) == Path.GetExtension(file).ToLower())
                    {
                        files.Add(file);
                        break;
                    }
                }
            }
            return files;

        }
        /// <summary>
        /// Processes the Monitor folder configured in the selected chain.
        /// </summary>
        public void ProcessMonitorizedFolder()
        {
            // Each early return leaves the timer stopped, as the tick handler stopped it, until
            // StartStopMonitorFolder runs.
            if (MyUtils.configDisplayed)
                return;

            if (MyUtils.currentPrinter == null)
                return;

            if (MyUtils.currentPrinter.CurrentChain == null)
                return;

            if (!MyUtils.currentPrinter.CurrentChain.MonitorFolder)
                return;

            if (MyUtils.currentPrinter.CurrentChain.MonitoredPath.Length == 0)
                return;
            // A missing folder is created; if that fails the pass ends quietly.
            if (!Directory.Exists(MyUtils.currentPrinter.CurrentChain.MonitoredPath))
            {
                try
                {
                    Directory.CreateDirectory(MyUtils.currentPrinter.CurrentChain.MonitoredPath);
                }
                catch
                {
                }
                if (!Directory.Exists(MyUtils.currentPrinter.CurrentChain.MonitoredPath))
                    return;
            }

            // Gets a list of files
            string[] files = Directory.GetFiles(MyUtils.currentPrinter.CurrentChain.MonitoredPath, "*.pdf", SearchOption.TopDirectoryOnly);
            // Only top-level "*.pdf" files are passed, with this form's handle.
            MyUtils.ProcessFiles(files, true, this.Handle, false, false);
            // Every listed file is deleted after processing; a file that cannot be deleted is
            // picked up and processed again on the next pass.
            foreach (string file in files)
            {
                try
                {
                    File.Delete(file);
                }
                catch
                {
                }
            }
            // Rechecked, since MonitorFolder may have changed during processing.
            if (MyUtils.currentPrinter.CurrentChain.MonitorFolder)
            {
                monitorizeFolderTimer.Start();
            }
        }

        private void mnuInfo_Click(object sender, EventArgs e)
        {
            // The About dialog opens modally unless MyUtils reports it already displayed.
            if (!MyUtils.infoDisplayed)
            {
                using (AboutFrm frm = new AboutFrm())
                {
                    frm.ShowDialog();
                }
            }
        }

        private void ctxTray_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }
        /// <summary>
        /// Copies the delegate so the null test and the call use the same handler list; exceptions
        /// from handlers are ignored.
        /// </summary>
        protected virtual void OnPrinterChangedEvent(PrinterChangedArgs e)
        {
            try
            {
                EventHandler<PrinterChangedArgs> changedEvent = PrinterChanged;
                if (changedEvent != null)
                    changedEvent(this, e);
            }
            catch
            {
            }
        }
        private void mnuPrinters_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // The item's text is the printer name, since printer items carry no Tag.
                OnPrinterChangedEvent(new PrinterChangedArgs() { PrinterName = e.ClickedItem.Text });
            }
            catch
            {
            }
        }
        /// <summary>
        /// Makes the clicked template current and stores that first, then applies its file; on an
        /// exception the previous template is restored and stored, and the message is shown.
        /// </summary>
        private void mnuEsfx_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (MyUtils.currentPrinter != null)
            {
                string esfx = e.ClickedItem.Text;
                if (!string.IsNullOrEmpty(esfx))
                {
                    string previousEsfx = MyUtils.currentPrinter.esfxList.CurrentEsfx;
                    MyUtils.currentPrinter.esfxList.CurrentEsfx = esfx;
                    MyUtils.currentPrinter.esfxList.WriteRegCurrentEsfx();
                    try
                    {
                        // For example folder "C:\T" and template "Invoice" give
                        // "C:\T\Invoice.esfx"; with an empty folder the name is relative to the
                        // working directory.
                        string esfxFile = Path.Combine(GetEsfxFolder(), esfx + ".esfx");
                        Port port = new Port();
                        // A missing file or empty content leaves only the stored selection
                        // changed.
                        if (File.Exists(esfxFile))
                        {
                            string data = port.ReadXmlFromFile(esfxFile);

                            if (data.Length > 0)
                            {
                                // Checks printer profile name of the ESFX file. If is different, replaces it avoiding the PrintPro error.
                                string printerAttribute = "<eDocPrintPro Printer=";
                                string printerName = port.GetPrinterNameFromXmlString(data);
                                string oldsearch = printerAttribute + "\"" + printerName + "\"";
                                string newsearch = printerAttribute + "\"" + MyUtils.currentPrinter.Name + "\"";
                                // For example with Printer="A" in the file and current printer
                                // "B", the attribute becomes Printer="B".
                                data = data.Replace(oldsearch, newsearch);

                                // Gets Information of chain manager before applying ESFX:
                                ChainsManager chainsManager = port.GetChainsManager(MyUtils.currentPrinter.Name);
                                chainsManager.ReadSettings();

                                port.ApplyXmlString(data);

                                ChainsManager chainsManager1 = port.GetChainsManager(MyUtils.currentPrinter.Name);
                                chainsManager1.ReadSettings();
                                // The chain that the applied template made current.
                                string newChainName = chainsManager1.currentChain;
                                chainsManager.WriteSettings();

                                if (!MyUtils.currentPrinter.AskChain)
                                {
                                    // Selects the current chain on the menu after changing esfx:
                                    foreach (ToolStripMenuItem item in mnuChains.DropDownItems)
                                    {
                                        // ToolStripMenuItem.ToString returns the item's text, so
                                        // this matches the chain's display name. Other items keep
                                        // their check marks until the menu is rebuilt on its next
                                        // opening.
                                        if (item.ToString() == newChainName)
                                        {
                                            item.Checked = true;
                                            eDocChain chain = (eDocChain)item.Tag;
                                            if (chain != null)
                                            {
                                                MyUtils.currentPrinter.CurrentChain = chain;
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
                        MyUtils.currentPrinter.esfxList.CurrentEsfx = previousEsfx;
                        MyUtils.currentPrinter.esfxList.WriteRegCurrentEsfx();
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Makes the clicked chain current and stores it; a clicked item without a chain Tag
        /// changes nothing.
        /// </summary>
        private void mnuChains_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (MyUtils.currentPrinter != null)
            {
                eDocChain chain = (eDocChain)e.ClickedItem.Tag;
                if (chain != null)
                {
                    MyUtils.currentPrinter.CurrentChain = chain;
                    MyUtils.currentPrinter.WriteCurrentChain();
                }
            }
        }

        /// <summary>
        /// Also fires when ctxTray_Opening sets Checked, so that change is saved and the timer
        /// started or stopped as well.
        /// </summary>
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
            StartStopMonitorFolder();
        }

        /// <summary>
        /// Set while ctxTray_Opening runs, so a nested Opening event returns at once.
        /// </summary>
        private bool ctxMenuIsOpening = false;

        private void ctxTray_Opening(object sender, CancelEventArgs e)
        {
            if (ctxMenuIsOpening) return;
            ctxMenuIsOpening = true;

            // enable is true when the queue form cannot take focus. While the queue form can,
            // most menu items are disabled.
            bool enable = !MyUtils.queueForm.CanFocus;

            // When MyUtils reports another chain as current, the printer's current chain and the
            // monitor check follow it.
            eDocChain cChain = MyUtils.GetCurrentChain();
            if (cChain != null)
            {
                if (cChain.ID.ToLower() != MyUtils.currentPrinter.CurrentChain.ID.ToLower())
                {
                    MyUtils.currentPrinter.CurrentChain = cChain;
                    mnuMonitorizeFolder.Checked = cChain.MonitorFolder;
                }
            }

            mnuChains.Enabled = enable;
            mnuAskChain.Enabled = enable;
            mnuAskOptions.Enabled = enable;
            mnuMonitorizeFolder.Enabled = enable;
            // The file queue item also needs at least one available plugin.
            mnuEnableFileQueue.Enabled = enable && MyUtils.HasAvailablePlugins(false);
            mnuShowDropZone.Enabled = enable;
            mnuShowFileQueue.Enabled = enable;
            mnuConfig.Enabled = enable;
            mnuInfo.Enabled = enable;
            // The drop zone is shown as checked only while the menu is enabled.
            mnuShowDropZone.Checked = MyUtils.configParams.showDropZone && enable;
            mnuEnableFileQueue.Checked = MyUtils.configParams.enableFileQueue;
            // Setting these from the stored values raises the CheckedChanged handlers, which write
            // the same values back.
            mnuAskOptions.Checked = MyUtils.configParams.askOptions;
            mnuAskChain.Checked = MyUtils.currentPrinter != null && MyUtils.currentPrinter.AskChain;
            // The chains menu also needs the current printer's EnablePlugin.
            mnuChains.Enabled = enable && MyUtils.currentPrinter != null && MyUtils.currentPrinter.EnablePlugin;

            // The three submenus are rebuilt after the chain sync above, so the chain check
            // reflects it.
            SetPrinters();
            SetEsfx();
            SetChains();
            // The menu is never cancelled here.
            e.Cancel = false;

            ctxMenuIsOpening = false;
        }

        /// <summary>
        /// Stores the item's new state straight into the shared configuration.
        /// </summary>
        private void mnuAskOptions_CheckedChanged(object sender, EventArgs e)
        {
            MyUtils.configParams.askOptions = mnuAskOptions.Checked;
        }
        /// <summary>
        /// Stored for the current printer; with none the change is not kept.
        /// </summary>
        private void mnuAskChain_CheckedChanged(object sender, EventArgs e)
        {
            if (MyUtils.currentPrinter != null)
            {
                MyUtils.currentPrinter.AskChain = mnuAskChain.Checked;
                MyUtils.currentPrinter.WriteAskChain();
            }
        }

        /// <summary>
        /// Runs once, before the form hides; it creates MyUtils.queueForm, which ctxTray_Opening
        /// and ExitApplication use.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Ensures queue folder exists
            try
            {
                // A failure is shown and loading continues.
                Directory.CreateDirectory(QueueForm.QueueFolder);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // Loads resources:
            MyUtils.queueForm = new QueueForm();

            // Without a current printer only a message is shown; otherwise up to three checks run
            // in order.
            if (MyUtils.currentPrinter == null)
            {
                MessageBox.Show(this, Properties.Resources.InvalidPrinters, Properties.Resources.pluginTitle);
            }
            else
            {
                // Each check runs only if the previous one passed; the true argument lets them
                // show their messages.
                if (MyUtils.currentPrinter.HasAvailablePlugins(true))
                {
                    if (MyUtils.HasChains(true))
                    {
                        MyUtils.HasChainPlugins(true);
                    }
                }
            }

            // Clearing setVisible before hiding makes SetVisibleCore refuse later show requests.
            setVisible = false;
            this.Visible = false;
        }

        #endregion
        /// <summary>
        /// Shows the file queue through MyUtils.
        /// </summary>
        private void mnuShowFileQueue_Click(object sender, EventArgs e)
        {
            MyUtils.ShowFileQueue();
        }
        /// <summary>
        /// Until MainForm_Load clears setVisible, show requests pass through, so the first show
        /// raises Load; after that every request hides.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(setVisible ? value : false);
        }
        /// <summary>
        /// Disposes the designer components, including ctxTray, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.trayIcon = new NETCommon.UI.TrayIcon();
            this.ctxTray = new System.Windows.Forms.ContextMenuStrip(components);
            this.mnuPrinters = new ToolStripMenuItem();
            this.mnuEsfx = new ToolStripMenuItem();
            this.mnuChains = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAskChain = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAskOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMonitorizeFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEnableFileQueue = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuShowDropZone = new ToolStripMenuItem();
            this.mnuShowFileQueue = new ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuExit = new ToolStripMenuItem();
            this.ctxTray.SuspendLayout();
    this.SuspendLayout();
    // 
    // trayIcon
    // 
    this.trayIcon.ContextMenuStrip = this.ctxTray;
    this.trayIcon.Form = null;
    this.trayIcon.Icon = ((System.Drawing.Icon) (resources.GetObject("trayIcon.Icon")));
    this.trayIcon.Text = "eDoc DropZone";
    this.trayIcon.DoubleClick += new System.EventHandler(this.trayIcon_DoubleClick);
    // 
    // ctxTray
    // 
    this.ctxTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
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
    this.ctxTray.Name = "ctxTray";
            resources.ApplyResources(this.ctxTray, "ctxTray");
            this.ctxTray.Opening += new System.ComponentModel.CancelEventHandler(this.ctxTray_Opening);
            this.ctxTray.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ctxTray_ItemClicked);
            // 
            // mnuPrinters
            // 
            this.mnuPrinters.Name = "mnuPrinters";
            resources.ApplyResources(this.mnuPrinters, "mnuPrinters");
            this.mnuPrinters.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.mnuPrinters_DropDownItemClicked);
            // 
            // mnuEsfx
            // 
            this.mnuEsfx.Name = "mnuEsfx";
            resources.ApplyResources(this.mnuEsfx, "mnuEsfx");
            this.mnuEsfx.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.mnuEsfx_DropDownItemClicked);
            // 
            // mnuChains
            // 
            this.mnuChains.Name = "mnuChains";
            resources.ApplyResources(this.mnuChains, "mnuChains");
            this.mnuChains.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mnuChains_DropDownItemClicked);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // mnuAskChain
            // 
            this.mnuAskChain.CheckOnClick = true;
            this.mnuAskChain.Name = "mnuAskChain";
            resources.ApplyResources(this.mnuAskChain, "mnuAskChain");
            this.mnuAskChain.CheckedChanged += new System.EventHandler(this.mnuAskChain_CheckedChanged);
            // 
            // mnuAskOptions
            // 
            this.mnuAskOptions.CheckOnClick = true;
            this.mnuAskOptions.Name = "mnuAskOptions";
            resources.ApplyResources(this.mnuAskOptions, "mnuAskOptions");
            this.mnuAskOptions.CheckedChanged += new System.EventHandler(this.mnuAskOptions_CheckedChanged);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // mnuMonitorizeFolder
            // 
            this.mnuMonitorizeFolder.CheckOnClick = true;
            this.mnuMonitorizeFolder.Name = "mnuMonitorizeFolder";
            resources.ApplyResources(this.mnuMonitorizeFolder, "mnuMonitorizeFolder");
            this.mnuMonitorizeFolder.CheckedChanged += new System.EventHandler(this.mnuMonitorizeFolder_CheckedChanged);
            // 
            // mnuEnableFileQueue
            // 
            this.mnuEnableFileQueue.CheckOnClick = true;
            this.mnuEnableFileQueue.Name = "mnuEnableFileQueue";
            resources.ApplyResources(this.mnuEnableFileQueue, "mnuEnableFileQueue");
            this.mnuEnableFileQueue.Click += new System.EventHandler(this.mnuEnableFileQueue_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // mnuShowDropZone
            // 
            this.mnuShowDropZone.CheckOnClick = true;
            this.mnuShowDropZone.Name = "mnuShowDropZone";
            resources.ApplyResources(this.mnuShowDropZone, "mnuShowDropZone");
            this.mnuShowDropZone.Click += new System.EventHandler(this.mnuShowDropZone_Click);
            // 
            // mnuShowFileQueue
            // 
            this.mnuShowFileQueue.Name = "mnuShowFileQueue";
            resources.ApplyResources(this.mnuShowFileQueue, "mnuShowFileQueue");
            this.mnuShowFileQueue.Click += new System.EventHandler(this.mnuShowFileQueue_Click);
    // 
    // toolStripSeparator1
    // 
    this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // mnuConfig
            // 
            this.mnuConfig.Name = "mnuConfig";
            resources.ApplyResources(this.mnuConfig, "mnuConfig");
            this.mnuConfig.Click += new System.EventHandler(this.mnuConfig_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // mnuInfo
            // 
            this.mnuInfo.Name = "mnuInfo";
            resources.ApplyResources(this.mnuInfo, "mnuInfo");
            this.mnuInfo.Click += new System.EventHandler(this.mnuInfo_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            resources.ApplyResources(this.mnuExit, "mnuExit");
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.ControlBox = false;
    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "MainForm";
    this.ShowIcon = false;
    this.ShowInTaskbar = false;
    this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
    this.Load += new System.EventHandler(this.MainForm_Load);
    this.ctxTray.ResumeLayout(false);
    this.ResumeLayout(false);

        }

        #endregion
    }
}
