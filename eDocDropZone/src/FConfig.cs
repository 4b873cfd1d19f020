/*
 * Edits the settings of the printers in MyUtils.eDocPrinters. These cover each printer's chains of
 * plugins and their folders, its ESFX profile files, its action after printing and its save-as
 * options, plus program-wide language, autostart and prompt options. Picking a printer in
 * cbEDocPrinters first writes the on-screen values into the printer that is still
 * MyUtils.currentPrinter, then clears every control and refills it from the newly picked printer.
 * The fromLoad flag is raised while code fills the controls, so that SaveValues, SaveDirty and the
 * chain handler do not copy half-filled controls back. Chain and plugin edits live in the combo
 * items and grid rows until SaveValues copies them into the printer and calls its WriteValues;
 * Apply and OK both run SaveValues.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;

namespace eDocDropZone {
    public partial class FConfig:Form {
        /// <summary>
        /// Set to true by nearly every change handler. Cleared again after the constructor, after
        /// each printer load, after Load and after a save or rename, because filling controls by
        /// code raises the same TextChanged and CheckedChanged events.
        /// </summary>
        bool isDirty = false;
        /// <summary>
        /// Comes from the constructor. When it is false, Load removes two tab pages, disables
        /// printer selection and hides cbAskChain. When it is true, the folder and general pages
        /// are put back if they are missing.
        /// </summary>
        bool isConfig = false;

        /// <summary>
        /// Both pages are looked up by their control Name when the form is built and kept here, so
        /// that a page removed from tabConfig can be inserted again later.
        /// </summary>
        TabPage tempTabFolder = null;
        TabPage tempTabGeneral = null;

        public string SelectedEsfx = "";

        /// <summary>
        /// Assigning a different index raises cbEDocPrinters_SelectedIndexChanged. That saves the
        /// previous printer and loads the new one. A value outside the item range makes the
        /// ComboBox throw.
        /// </summary>
        public int IndexSelectedPrinter { set { cbEDocPrinters.SelectedIndex = value; } }
        /// <summary>
        /// The plugin last selected in either grid. It is set only inside EnableButtons and is read
        /// by the Configure button and by both double-click handlers. It keeps its value when the
        /// selection is cleared.
        /// </summary>
        private eDocPlugin crtPlugin = null;
        /// <summary>
        /// True while controls are being filled by code. SaveValues, SaveDirty and
        /// cbChains_SelectedIndexChanged return at once while it is set, so the filling does not
        /// write the controls' partial contents into printer or chain objects.
        /// </summary>
        private bool fromLoad = false;
        /// <summary>
        /// Guards EnableButtons against re-entry. That method selects the matching row in the other
        /// grid, and the resulting SelectionChanged event calls EnableButtons again.
        /// </summary>
        private bool executeEnableButtons = false;
        /// <summary>
        /// Raised only during bChainCopy_Click. It makes cbChains_SelectedIndexChanged ignore the
        /// selection of the new copy, because the copy handler fills the controls itself.
        /// </summary>
        private bool bFromCopy = false;

        #region Init
        /// <summary>
        /// Started at the end of Load. Its single tick turns TopMost off again, so the form is
        /// forced above other windows for about one second only.
        /// </summary>
        internal Timer displayTimer = new Timer();

        /// <summary>
        /// InitializeComponent must come first, because every control field is null until it runs.
        /// LoadPrinters then selects a printer, and the SelectedIndexChanged handler it triggers
        /// fills all tabs. SaveValues does nothing at this point because fromLoad is set and the
        /// window handle does not exist yet.
        /// </summary>
        public FConfig(bool isConfig) {
            InitializeComponent();
            this.isConfig = isConfig;
            if(tabConfig != null) {
                tempTabFolder = tabConfig.TabPages["tabFolder"];
                tempTabGeneral = tabConfig.TabPages["tabSettings"];
            }
            LoadPrinters();
            // Filling the controls raised change events that set the flag, so it is cleared once
            // loading is done.
            isDirty = false;
            displayTimer.Interval = 1000;
            displayTimer.Tick += new EventHandler(displayTimer_Tick);
        }
        #endregion

        #region ESFX
        /// <summary>
        /// Copies the printer's saveAsSettings into the Save-file tab. Both radio buttons are set
        /// explicitly. Two assignments can throw on out-of-range data: nudCounterStart.Value must
        /// lie between the control's Minimum and Maximum, and actionIfFileExists is used as an
        /// index into the three items of cmbIfDestExistsAction.
        /// </summary>
        private void LoadSaveFileTab(eDocPrinter printer) {
            if(printer == null) return;
            rdbUseDialog.Checked = printer.saveAsSettings.useDialog;
            rdbDontUseDialog.Checked = !printer.saveAsSettings.useDialog;
            chkRememberSelectedFolder.Checked = printer.saveAsSettings.rememberSelectedFolder;
            txtDestinationFolder.Text = printer.saveAsSettings.destinationFolder;
            txtFilename.Text = printer.saveAsSettings.filename;
            nudCounterStart.Value = printer.saveAsSettings.counterStart;
            cmbIfDestExistsAction.SelectedIndex = (int)printer.saveAsSettings.actionIfFileExists;
        }
        /// <summary>
        /// Records which ESFX profile the printer uses, by file name. When no profile is selected,
        /// the name is an empty string.
        /// </summary>
        private void SaveEsfx(eDocPrinter printer) {
            if(printer == null) return;
            if(cmbEsfx.SelectedIndex < 0)
                printer.esfxList.CurrentEsfx = "";
            else {
                // SaveValues passes MyUtils.currentPrinter as printer, so on that path this
                // updates the same object as the parameter.
                MyUtils.currentPrinter.esfxList.CurrentEsfx = ((ESFXFile)cmbEsfx.SelectedItem).FileName;
            }
        }
        /// <summary>
        /// Reverse of LoadSaveFileTab. The counter's decimal value is truncated to int.
        /// </summary>
        private void SaveSaveFileTab(eDocPrinter printer) {
            if(printer == null) return;
            printer.saveAsSettings.useDialog = rdbUseDialog.Checked;
            // With no selection (-1), the first enum value, 0, is stored.
            printer.saveAsSettings.actionIfFileExists = (saveAsIfDestinatioExistsTypeEx)(cmbIfDestExistsAction.SelectedIndex > -1 ? cmbIfDestExistsAction.SelectedIndex : 0);
            printer.saveAsSettings.counterStart = (int)nudCounterStart.Value;
            printer.saveAsSettings.destinationFolder = txtDestinationFolder.Text;
            printer.saveAsSettings.filename = txtFilename.Text;
            printer.saveAsSettings.rememberSelectedFolder = chkRememberSelectedFolder.Checked;
        }
        #endregion
        /// <summary>
        /// The order matters. EnableActionFields runs after the checkbox is set, and when the
        /// action is on it forces the Keep radio button and locks the action radios.
        /// EnableActionTypeFields runs afterwards and sets the Enabled state of the process and
        /// command-line controls from the action type alone. The text boxes are filled last.
        /// </summary>
        private void LoadActionSettings(eDocPrinter printer) {
            if(printer == null) return;
            chkEnableAction.Checked = printer.actionSetts.bEnableAction;
            EnableActionFields();
            cmbActionType.SelectedIndex = (int)printer.actionSetts.actionType;
            EnableActionTypeFields();
            txtProcess.Text = printer.actionSetts.sProcess;
            txtCommandline.Text = printer.actionSetts.sCommandLine;
        }
        private void LoadActionSettingsOLD() {
        }

        /// <summary>
        /// The settings object reads the four controls itself, so the control values are stored as
        /// they stand.
        /// </summary>
        private void SaveActionSettings(eDocPrinter printer) {
            if(printer == null) return;
            printer.actionSetts.Save(chkEnableAction, cmbActionType, txtProcess, txtCommandline);
        }

        /// <summary>
        /// Fills cbEDocPrinters with the printer objects and picks the one whose name matches
        /// configParams.currentPrinterReg, ignoring case. If several names match, the last one
        /// wins. For example, with printers "A" and "B" and a stored name "b", index 1 is chosen.
        /// With no match, the first printer is chosen and its name is stored as the current one.
        /// </summary>
        private void LoadPrinters() {
            fromLoad = true;
            // Clearing resets SelectedIndex to -1, so the later assignment always counts as a
            // change and raises the handler that loads the printer's data.
            cbEDocPrinters.Items.Clear();

            int index = -1;
            if(MyUtils.eDocPrinters != null) {
                foreach(eDocPrinter prn in MyUtils.eDocPrinters) {
                    int i = cbEDocPrinters.Items.Add(prn);
                    if(MyUtils.configParams.currentPrinterReg.Length > 0) {
                        if(prn.Name.ToLower() == MyUtils.configParams.currentPrinterReg.ToLower()) {
                            index = i;
                            MyUtils.currentPrinter = prn;
                        }
                    }
                }
            }
            if(index < 0) {
                if(cbEDocPrinters.Items.Count > 0) {
                    eDocPrinter prn = cbEDocPrinters.Items[0] as eDocPrinter;
                    index = 0;
                    MyUtils.currentPrinter = prn;
                    MyUtils.configParams.currentPrinterReg = MyUtils.currentPrinter.Name;
                }
            }
            if(index > -1) {
                // This raises cbEDocPrinters_SelectedIndexChanged, which fills all tabs. Its
                // saving steps are skipped because fromLoad is still true here.
                cbEDocPrinters.SelectedIndex = index;
            }
            fromLoad = false;

        }

        /// <summary>
        /// The timer is stopped first, so each Start gives exactly one tick.
        /// </summary>
        private void displayTimer_Tick(object sender, EventArgs e) {
            displayTimer.Stop();
            TopMost = false;
        }
        #region FConfig_Load
        /// <summary>
        /// Runs the same sequence as FConfig_Load, except that the chain is shown through ShowChain
        /// instead of filling the folder fields one by one, and displayTimer is not started, so
        /// TopMost stays on.
        /// </summary>
        private void LoadConfig() {
            MyUtils.configDisplayed = true;
            MyUtils.SetDropZoneVisible(false);
            fromLoad = true;

            SetLanguages();
            if(MyUtils.currentPrinter != null) {
                if(MyUtils.currentPrinter.CurrentChain != null) {
                    // With a DropDownList combo, setting Text selects the item whose text matches.
                    // If none matches, SelectedItem stays null and the next block falls back to
                    // the first chain.
                    cbChains.Text = MyUtils.currentPrinter.CurrentChain.Name;
                }

                if(cbChains.SelectedItem == null) {
                    if(cbChains.Items.Count > 0) {
                        cbChains.SelectedIndex = 0;
                        MyUtils.currentPrinter.CurrentChain = (eDocChain)cbChains.SelectedItem;
                    }
                }

                if(MyUtils.currentPrinter.CurrentChain != null) {
                    ShowChain(MyUtils.currentPrinter.CurrentChain);
                }
                cbAskChain.Checked = MyUtils.currentPrinter.AskChain;
                chkEnablePlugins.Checked = MyUtils.currentPrinter.EnablePlugin;
                ShowEsfx(MyUtils.currentPrinter);
            }

            bPluginMoveDown.Enabled = false;
            bPluginMoveUp.Enabled = false;
            bPluginAdd.Enabled = false;
            bPluginRemove.Enabled = false;
            bPluginConfigure.Enabled = false;
            EnableChainButtons();
            cbAutostart.Checked = MyUtils.GetAutoStart();
            cbAskOptions.Checked = MyUtils.configParams.askOptions;

            UnselectAllLines(dgvChainPlugins);
            UnselectAllLines(dgvAvailablePlugins);

            cbEDocPrinters.Focus();
            isDirty = false;

            if(tabConfig != null) {
                // With isConfig set, the folder page and the settings page are put back at
                // positions 1 and 2 if no page named tabFolder (ignoring case) is present.
                if(isConfig) {
                    bool inserted = true;
                    foreach(TabPage tp in tabConfig.TabPages) {
                        if(tp.Name.ToLower() == "TabFolder".ToLower()) {
                            inserted = false;
                        }
                    }
                    if(inserted) {
                        tabConfig.TabPages.Insert(1, tempTabFolder);
                        tabConfig.TabPages.Insert(2, tabSettings);
                    }
                    cbEDocPrinters.Enabled = true;
                    cbAskChain.Visible = true;
                }
                else {
                    // The flag starts true and the loop only ever sets it to true, so this branch
                    // removes pages every time it runs. Position 2 is removed before position 1,
                    // so that the second removal still targets the page that was at position 1.
                    bool inserted = true;
                    foreach(TabPage tp in tabConfig.TabPages) {
                        if(tp.Name.ToLower() == "TabFolder".ToLower()) {
                            inserted = true;
                        }
                    }
                    if(inserted) {
                        tabConfig.TabPages.RemoveAt(2);
                        tabConfig.TabPages.RemoveAt(1);
                    }
                    cbEDocPrinters.Enabled = false;
                    cbAskChain.Visible = false;
                }
            }
            fromLoad = false;
            TopMost = true;
        }


        /// <summary>
        /// Marks the configuration as displayed and hides the drop zone, then fills the chain and
        /// folder controls from MyUtils.currentPrinter with fromLoad raised. Afterwards it resets
        /// the plugin buttons, shows or hides tabs according to isConfig, and brings the form to
        /// the front for one second through displayTimer.
        /// </summary>
        private void FConfig_Load(object sender, EventArgs e) {
            MyUtils.configDisplayed = true;
            MyUtils.SetDropZoneVisible(false);
            fromLoad = true;

            SetLanguages();
            if(MyUtils.currentPrinter != null) {
                if(MyUtils.currentPrinter.CurrentChain != null) {
                    cbChains.Text = MyUtils.currentPrinter.CurrentChain.Name;
                }

                // If no chain matched the stored current chain, the first chain in the combo
                // becomes current.
                if(cbChains.SelectedItem == null) {
                    if(cbChains.Items.Count > 0) {
                        cbChains.SelectedIndex = 0;
                        MyUtils.currentPrinter.CurrentChain = (eDocChain)cbChains.SelectedItem;
                    }
                }

                if(MyUtils.currentPrinter.CurrentChain != null) {

                    tbMonitorizedPath.Text = MyUtils.currentPrinter.CurrentChain.MonitoredPath;
                    cbMonitorizeFolder.Checked = MyUtils.currentPrinter.CurrentChain.MonitorFolder;
                    tbArchiveFolder.Text = MyUtils.currentPrinter.CurrentChain.ArchiveFolder;
                    tbDescription.Text = MyUtils.currentPrinter.CurrentChain.Description;
                    tbName.Text = MyUtils.currentPrinter.CurrentChain.Name;
                    // Any action value not listed below shows as Keep.
                    switch(MyUtils.currentPrinter.CurrentChain.ActionFile) {
                        case ProccessedFileAction.delete:
                            rbActionDelete.Checked = true;
                            break;
                        case ProccessedFileAction.keep:
                            rbActionKeep.Checked = true;
                            break;
                        case ProccessedFileAction.move:
                            rbActionMove.Checked = true;
                            break;
                        default:
                            rbActionKeep.Checked = true;
                            break;
                    }
                    // When the action is enabled, EnableActionFields forces Keep again, whatever
                    // the chain's ActionFile says.
                    EnableActionFields();
                    EnableActionTypeFields();
                    cbAskFolder.Checked = MyUtils.currentPrinter.CurrentChain.AskFolder;
                    chkEnableConfirmationAfterProcessing.Checked = MyUtils.currentPrinter.CurrentChain.EnableConfirmationAfterProcessing;
                    tbProcessingFolder.Text = MyUtils.currentPrinter.CurrentChain.ProcessingFolder;
                    tbMonitorizedPath.Text = MyUtils.currentPrinter.CurrentChain.MonitoredPath;
                    cbMonitorizeFolder.Checked = MyUtils.currentPrinter.CurrentChain.MonitorFolder;
                    // The monitored-path controls are usable only while monitoring is on, matching
                    // cbMonitorizeFolder_CheckedChanged.
                    tbMonitorizedPath.Enabled = MyUtils.currentPrinter.CurrentChain.MonitorFolder;
                    lbMonitorFolder.Enabled = MyUtils.currentPrinter.CurrentChain.MonitorFolder;
                    bMonitorizedPath.Enabled = MyUtils.currentPrinter.CurrentChain.MonitorFolder;
                }
                cbAskChain.Checked = MyUtils.currentPrinter.AskChain;
                chkEnablePlugins.Checked = MyUtils.currentPrinter.EnablePlugin;
                ShowEsfx(MyUtils.currentPrinter);
            }

            // Every plugin button starts disabled. The buttons are enabled only by EnableButtons
            // after a row is clicked or selected.
            bPluginMoveDown.Enabled = false;
            bPluginMoveUp.Enabled = false;
            bPluginAdd.Enabled = false;
            bPluginRemove.Enabled = false;
            bPluginConfigure.Enabled = false;
            EnableChainButtons();
            cbAutostart.Checked = MyUtils.GetAutoStart();
            cbAskOptions.Checked = MyUtils.configParams.askOptions;

            // Adding rows lets the grids select a first row by default. Clearing it keeps the
            // button state consistent with having nothing chosen.
            UnselectAllLines(dgvChainPlugins);
            UnselectAllLines(dgvAvailablePlugins);

            cbEDocPrinters.Focus();
            isDirty = false;

            if(tabConfig != null) {
                if(isConfig) {
                    bool inserted = true;
                    foreach(TabPage tp in tabConfig.TabPages) {
                        if(tp.Name.ToLower() == "TabFolder".ToLower()) {
                            inserted = false;
                        }
                    }
                    if(inserted) {
                        tabConfig.TabPages.Insert(1, tempTabFolder);
                        tabConfig.TabPages.Insert(2, tabSettings);
                    }
                    cbEDocPrinters.Enabled = true;
                    cbAskChain.Visible = true;
                }
                else {
                    bool inserted = true;
                    foreach(TabPage tp in tabConfig.TabPages) {
                        if(tp.Name.ToLower() == "TabFolder".ToLower()) {
                            inserted = true;
                        }
                    }
                    if(inserted) {
                        tabConfig.TabPages.RemoveAt(2);
                        tabConfig.TabPages.RemoveAt(1);
                    }
                    cbEDocPrinters.Enabled = false;
                    cbAskChain.Visible = false;
                }
            }
            fromLoad = false;
            // The form stays topmost until the one-second timer tick turns this off.
            TopMost = true;
            displayTimer.Start();
        }
        #endregion

        #region Plugins
        private void UnselectAllLines(DataGridView dgv) {
            for(int index = 0;index < dgv.Rows.Count;index++) {
                dgv.Rows[index].Selected = false;
            }
        }
        /// <summary>
        /// Row numbers outside 0 to Count-1 are ignored, here and in SelectLine.
        /// </summary>
        private void UnselectLine(DataGridView dgv , int row) {
            if(row < 0) return;
            if(row >= dgv.Rows.Count) return;
            dgv.Rows[row].Selected = false;
        }
        private void SelectLine(DataGridView dgv , int row) {
            if(row < 0) return;
            if(row >= dgv.Rows.Count) return;
            dgv.Rows[row].Selected = true;
        }
        /// <summary>
        /// Rebuilds the printer's chain list from cbChains. If no chain is selected but chains
        /// exist, the first one is selected; this raises cbChains_SelectedIndexChanged unless
        /// fromLoad or bFromCopy is set. With no chains at all, the printer's current chain is
        /// cleared and its chain list emptied.
        /// </summary>
        private void SaveChains(eDocPrinter printer) {
            if(printer == null) return;
            eDocChain ch = null;
            if(cbChains.SelectedIndex < 0) {
                if(cbChains.Items.Count > 0) {
                    cbChains.SelectedIndex = 0;
                }
                else {
                    printer.CurrentChain = null;
                    printer.RemoveChains();
                    return;
                }
            }
            ch = cbChains.SelectedItem as eDocChain;
            printer.CurrentChain = ch;

            // The current chain's plugins are replaced by the grid rows in their on-screen order,
            // so the grid order becomes the run order.
            printer.CurrentChain.RemovePlugins();
            for(int index = 0;index < dgvChainPlugins.Rows.Count;index++) {
                eDocPlugin pl = dgvChainPlugins.Rows[index].Tag as eDocPlugin;
                printer.CurrentChain.AddPlugin(pl);
            }


            // The printer's list is emptied and refilled from the combo items. Chains removed from
            // the combo therefore disappear, and the combo order becomes the stored order.
            printer.RemoveChains();
            foreach(eDocChain chain in cbChains.Items) {
                printer.Chains.Add(chain);
            }
        }
        #endregion
        /// <summary>
        /// Copies everything on screen into MyUtils.configParams and the current printer, then
        /// calls WriteValues. It returns early while fromLoad is set, or before the window handle
        /// exists, which covers calls made during construction. When bMsg is true and the language
        /// index changed, a message is shown.
        /// </summary>
        private void SaveValues(bool bMsg) {
            if(fromLoad || !IsHandleCreated) return;
            bool bLangChanged = cbLang.SelectedIndex != MyUtils.configParams.language;
            // The language is stored as an index into cbLang, so its value depends on the order of
            // MyUtils.languages.
            MyUtils.configParams.language = cbLang.SelectedIndex;
            if(bLangChanged) {
                if(bMsg) {
                    NETCommon.UI.Utils.AppMessageBox.DisplayMessage( Properties.Resources.AskChangeLang);
                }
            }

            if(MyUtils.currentPrinter != null) {
                // The folder-tab values go into the chain before SaveChains. SaveChains then makes
                // the combo's selected chain current and rebuilds the list from the combo.
                SaveChainTabSettings(MyUtils.currentPrinter.CurrentChain);
            }
            MyUtils.SetAutoStart(cbAutostart.Checked);
            MyUtils.configParams.askOptions = cbAskOptions.Checked;
            if(MyUtils.currentPrinter != null) {
                MyUtils.currentPrinter.AskChain = cbAskChain.Checked;
                MyUtils.currentPrinter.EnablePlugin = chkEnablePlugins.Checked;
            }
            if(MyUtils.queueForm != null)
                MyUtils.queueForm.SetTitle(MyUtils.configParams.currentPrinterReg);

            SaveChains(MyUtils.currentPrinter);
            SaveActionSettings(MyUtils.currentPrinter);
            SaveSaveFileTab(MyUtils.currentPrinter);
            SaveEsfx(MyUtils.currentPrinter);
            if(MyUtils.currentPrinter != null)
                MyUtils.currentPrinter.WriteValues();
        }
        /// <summary>
        /// SaveAll(true) saves, restores the drop zone and closes with DialogResult.OK. The
        /// monitoring flag is then copied into the current chain from the checkbox.
        /// </summary>
        private void bOk_Click(object sender , EventArgs e) {
            SaveAll(true);
            // chiar daca nu s-au facut modificari , salvam setarile pentru monitorizare
            // pentru ca apasarea butonului inseamna implicit o dorinta de a
            // administra monitorizarea
            SetMonitorFolder(cbMonitorizeFolder.Checked);
        }
        /// <summary>
        /// Stores only the chain grid into the current chain, and only when a printer is selected
        /// and no load is in progress.
        /// </summary>
        private void SaveDirty() {
            if(fromLoad) return;
            if(cbEDocPrinters.SelectedIndex < 0) return;
            SaveSelectedCurrentChain();
        }
        /// <summary>
        /// Writes the folder-tab values and the chain grid into chain. The radio buttons are tested
        /// in the order Delete, Keep, Move, and Keep is stored when none is checked.
        /// </summary>
        private void SaveChainTabSettings(eDocChain chain) {
            if(chain == null) return;
            chain.ProcessingFolder = tbProcessingFolder.Text;
            chain.ArchiveFolder = tbArchiveFolder.Text;
            chain.Description = tbDescription.Text;
            chain.MonitorFolder = cbMonitorizeFolder.Checked;
            chain.MonitoredPath = tbMonitorizedPath.Text;
            chain.AskFolder = cbAskFolder.Checked;
            chain.EnableConfirmationAfterProcessing = chkEnableConfirmationAfterProcessing.Checked;
            if(rbActionDelete.Checked) {
                chain.ActionFile = ProccessedFileAction.delete;
            }
            else {
                if(rbActionKeep.Checked) {
                    chain.ActionFile = ProccessedFileAction.keep;
                }
                else {
                    if(rbActionMove.Checked) {
                        chain.ActionFile = ProccessedFileAction.move;
                    }
                    else {
                        chain.ActionFile = ProccessedFileAction.keep;
                    }
                }
            }
            chain.AskFolder = cbAskFolder.Checked;
            chain.EnableConfirmationAfterProcessing = chkEnableConfirmationAfterProcessing.Checked;
            // The plugin list is cleared and refilled, so the chain ends up with the grid rows in
            // their on-screen order.
            chain.Plugins.Clear();
            for(int index = 0;index < dgvChainPlugins.RowCount;index++) {
                eDocPlugin pl = dgvChainPlugins.Rows[index].Tag as eDocPlugin;
                chain.AddPlugin(pl);
            }
        }
        /// <summary>
        /// Writes the chain grid into MyUtils.currentPrinter.CurrentChain, which is not always
        /// cbChains.SelectedItem. In cbChains_SelectedIndexChanged the combo already shows the new
        /// chain while CurrentChain is still the old one, so the grid, which still lists the old
        /// chain's plugins, goes into the old chain.
        /// </summary>
        private void SaveSelectedCurrentChain() {
            if(MyUtils.currentPrinter == null) return;
            if(cbChains.SelectedIndex < 0) return;
            if(MyUtils.currentPrinter.CurrentChain == null) {
                return;
            }


            MyUtils.currentPrinter.CurrentChain.RemovePlugins();
            for(int index = 0;index < dgvChainPlugins.Rows.Count;index++) {
                eDocPlugin pl = dgvChainPlugins.Rows[index].Tag as eDocPlugin;
                MyUtils.currentPrinter.CurrentChain.AddPlugin(pl);
            }
        }

        /// <summary>
        /// Empties every tab before another printer is loaded. The caller raises fromLoad first, so
        /// clearing cbChains does not trigger the chain handler. The Save-file tab gets fixed
        /// defaults: save dialog on, destination %USER_DOCUMENTS%, file name %DOCNAME%, counter 0
        /// and the first exists-action.
        /// </summary>
        private void ClearAllControls() {
            cbChains.Items.Clear();
            ShowChainPlugins(null);
            ClearPlugins();
            tbName.Text = "";
            tbDescription.Text = "";
            while(dgvAvailablePlugins.Rows.Count > 0) dgvAvailablePlugins.Rows.RemoveAt(0);
            chkEnableAction.Checked = false;
            cmbEsfx.Items.Clear();
            chkEnableAction.Checked = false;
            cmbActionType.SelectedIndex = (int)actionTypeEx.actionViewer;
            txtProcess.Text = "";
            txtCommandline.Text = "";
            rdbUseDialog.Checked = true;
            rdbDontUseDialog.Checked = false;
            chkRememberSelectedFolder.Checked = false;
            txtDestinationFolder.Text = "%USER_DOCUMENTS%";
            txtFilename.Text = "%DOCNAME%";
            nudCounterStart.Value = 0;
            cmbIfDestExistsAction.SelectedIndex = 0;
            tbPrinter.Text = "";
            tbChain.Text = "";
            tbProcessingFolder.Text = "";
            cbAskFolder.Checked = false;
            rbActionKeep.Checked = true;
            rbActionDelete.Checked = false;
            rbActionMove.Checked = false;
            chkEnableConfirmationAfterProcessing.Checked = false;
            tbArchiveFolder.Text = "";
            cbMonitorizeFolder.Checked = false;
            tbMonitorizedPath.Text = "";
        }
        /// <summary>
        /// Runs when the user or code picks a printer. At this point MyUtils.currentPrinter is
        /// still the previous printer, so SaveDirty and SaveValues write the on-screen values into
        /// that printer before ClearAllControls wipes them. Then the new printer's chains and
        /// available plugins are loaded, it becomes current, and its name is stored as the current
        /// printer.
        /// </summary>
        private void cbEDocPrinters_SelectedIndexChanged(object sender , EventArgs e) {
            SaveDirty();
            SaveValues(false);
            fromLoad = true;
            ClearAllControls();
            if(cbEDocPrinters.SelectedIndex >= 0) {
                eDocPrinter crtPrinter = cbEDocPrinters.Items[cbEDocPrinters.SelectedIndex] as eDocPrinter;
                if(crtPrinter != null) {
                    foreach(eDocChain chain in crtPrinter.Chains) {
                        cbChains.Items.Add(chain);
                    }
                }
                if(crtPrinter != null) {
                    foreach(eDocPlugin plugin in crtPrinter.AvailablePlugins) {
                        AddPlugin(dgvAvailablePlugins , plugin);
                    }
                }
                MyUtils.currentPrinter = crtPrinter;
                MyUtils.configParams.currentPrinterReg = MyUtils.currentPrinter.Name;
                // A printer with chains but no current chain gets its first chain as current.
                if(crtPrinter.CurrentChain == null) {
                    if(crtPrinter.Chains != null) {
                        if(crtPrinter.Chains.Count > 0) {
                            crtPrinter.CurrentChain = crtPrinter.Chains[0];
                        }
                    }
                }
                if(crtPrinter.CurrentChain != null) {
                    // fromLoad is set, so cbChains_SelectedIndexChanged returns early. ShowChain
                    // fills the chain controls instead.
                    cbChains.SelectedItem = crtPrinter.CurrentChain;
                    ShowChain(crtPrinter.CurrentChain);
                }

                ShowEsfx(crtPrinter);
                LoadActionSettings(crtPrinter);
                LoadSaveFileTab(crtPrinter);
                cbAskChain.Checked = crtPrinter.AskChain;
                chkEnablePlugins.Checked = crtPrinter.EnablePlugin;
            }
            fromLoad = false;
            isDirty = false;
        }

        /// <summary>
        /// Closes without saving. Values already stored by Apply, by switching printers, or by
        /// chkEnablePlugins (which writes straight into the printer) remain as stored.
        /// </summary>
        private void bCancel_Click(object sender , EventArgs e) {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The dialog opens at the current path only when that folder exists; otherwise it opens
        /// with an empty start path. The flag is set even when the dialog is cancelled.
        /// </summary>
        private void bMonitorizedPath_Click(object sender , EventArgs e) {
            using(FolderBrowserDialog fb = new FolderBrowserDialog()) {
                fb.ShowNewFolderButton = true;
                string s = "";
                if(tbMonitorizedPath.Text.Trim().Length != 0) {
                    if(Directory.Exists(tbMonitorizedPath.Text)) {
                        s = tbMonitorizedPath.Text;
                    }
                }
                fb.SelectedPath = s;
                if(fb.ShowDialog() == DialogResult.OK) {
                    tbMonitorizedPath.Text = fb.SelectedPath;
                }
            }
            isDirty = true;
        }

        /// <summary>
        /// Same pattern for the archive folder, except that SelectedPath keeps the dialog's default
        /// when the text is empty or the folder does not exist.
        /// </summary>
        private void bOutputPath_Click(object sender , EventArgs e) {
            using(FolderBrowserDialog fb = new FolderBrowserDialog()) {
                fb.ShowNewFolderButton = true;
                if(tbArchiveFolder.Text.Trim().Length != 0) {
                    if(Directory.Exists(tbArchiveFolder.Text)) {
                        fb.SelectedPath = tbArchiveFolder.Text;
                    }
                }
                if(fb.ShowDialog() == DialogResult.OK) {
                    tbArchiveFolder.Text = fb.SelectedPath;
                }
            }
            isDirty = true;
        }

        /// <summary>
        /// When the user picks another chain, the grid and folder-tab values are first stored into
        /// the chain that is still CurrentChain, which is the previously shown one. The controls
        /// are then cleared and refilled from the newly selected chain, and ShowChain makes that
        /// chain current.
        /// </summary>
        private void cbChains_SelectedIndexChanged(object sender , EventArgs e) {
            if(bFromCopy) return;
            if(fromLoad) return;
            SaveSelectedCurrentChain();
            if(MyUtils.currentPrinter != null) SaveChainTabSettings(MyUtils.currentPrinter.CurrentChain);

            tbName.Text = "";
            tbDescription.Text = "";
            while(dgvChainPlugins.Rows.Count > 0) {
                dgvChainPlugins.Rows.RemoveAt(0);
            }

            if(cbChains.SelectedIndex >= 0) {
                eDocChain ch = cbChains.SelectedItem as eDocChain;
                ShowChain(ch);
            }
            else {
                ShowChain(null);
            }

            EnableButtons(dgvChainPlugins);
            // Filling tbName raised tbName_TextChanged, which enabled Rename. The button is
            // switched off again because no rename has been typed yet.
            bRenameChain.Enabled = false;
        }
        /// <summary>
        /// Removes every "%" from name and compares the result, ignoring case, with the text of
        /// each chain in the combo.
        /// </summary>
        private bool IsChainName(string name) {
            string s = name.Replace("%" , "");
            bool isChain = false;
            for(int i = 0;i < cbChains.Items.Count;i++) {
                if(cbChains.Items[i].ToString().ToLower() == s.ToLower()) {
                    isChain = true;
                    break;
                }
            }
            return isChain;
        }
        /// <summary>
        /// The name template carries "%" as a placeholder. If the template with "%" removed is
        /// free, that is returned. Otherwise "%" is replaced by "(1)", "(2)" and so on until a free
        /// name appears. For a template such as "Chain%", with "Chain" taken, the result is
        /// "Chain(1)".
        /// </summary>
        private string GetChainName(string name) {
            string s = name.Replace("%" , "");
            bool isChain = IsChainName(name);
            if(isChain) {
                int index = 1;
                while(true) {
                    string tl = "(" + index.ToString() + ")";
                    s = name.Replace("%" , tl);
                    isChain = IsChainName(s);
                    if(!isChain) break;
                    index++;
                }
            }
            return s;
        }
        /// <summary>
        /// Blanks and disables the folder-tab controls when no chain is shown. It also clears the
        /// printer's current chain and writes that at once, so this needs a non-null
        /// MyUtils.currentPrinter.
        /// </summary>
        private void ClearChainProcessingSettings() {
            tbPrinter.Text = "";
            tbChain.Text = "";
            tbProcessingFolder.Text = "";
            tbProcessingFolder.Enabled = false;
            btIntermediateFolder.Enabled = false;
            cbAskFolder.Checked = false;
            chkEnableConfirmationAfterProcessing.Checked = true;
            cbAskChain.Enabled = false;
            gbAction.Enabled = false;
            tbArchiveFolder.Enabled = false;
            tbArchiveFolder.Text = "";
            bOutputPath.Enabled = false;
            cbMonitorizeFolder.Enabled = false;
            cbMonitorizeFolder.Checked = false;
            tbMonitorizedPath.Text = "";
            tbMonitorizedPath.Enabled = false;
            lbMonitorFolder.Enabled = false;
            bMonitorizedPath.Enabled = false;
            MyUtils.currentPrinter.CurrentChain = null;
            MyUtils.currentPrinter.WriteCurrentChain();
        }
        /// <summary>
        /// Makes chain the printer's current chain, persists the choice immediately, and fills the
        /// name, plugin and folder controls. With null, an empty "Current chain" value is written
        /// under the printer's Plugins key in HKEY_CURRENT_USER; CreateSubKey opens the key or
        /// creates it if missing.
        /// </summary>
        private void ShowChain(eDocChain chain) {
            if(chain != null) {
                MyUtils.currentPrinter.CurrentChain = chain;
                MyUtils.currentPrinter.WriteCurrentChain();

                tbName.Text = chain.Name;
                tbDescription.Text = chain.Description;
                // ShowChainPlugins runs after tbName is set, and it turns Rename off again, which
                // undoes the enabling done by tbName_TextChanged.
                ShowChainPlugins(chain);
                ShowChainProcessingSettings(chain);
            }
            else {
                MyUtils.currentPrinter.CurrentChain = null;
                string path = MyUtils.regPathEDoc + @"\" + MyUtils.currentPrinter.Name + "\\Plugins";
                using(RegistryKey rkPrinter = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(path)) {
                    rkPrinter.SetValue("Current chain" , "");
                    rkPrinter.Close();
                }
                tbName.Text = "";
                tbDescription.Text = "";
                ShowChainPlugins(null);
                ShowChainProcessingSettings(null);
            }
        }

        /// <summary>
        /// Shows the chain's printer, name, folders, prompts and file action on the folder tab. The
        /// monitored-path controls are enabled only when the chain monitors its folder. A null
        /// chain clears the tab through ClearChainProcessingSettings.
        /// </summary>
        private void ShowChainProcessingSettings(eDocChain chain) {
            if(chain == null) {
                ClearChainProcessingSettings();
            }
            else {
                tbPrinter.Text = chain.Printer.Name;
                tbChain.Text = chain.Name;
                tbProcessingFolder.Text = chain.ProcessingFolder;
                tbProcessingFolder.Enabled = true;
                btIntermediateFolder.Enabled = true;
                cbAskFolder.Checked = chain.AskFolder;
                cbAskChain.Enabled = true;
                gbAction.Enabled = true;
                switch(chain.ActionFile) {
                    case ProccessedFileAction.delete:
                        rbActionDelete.Checked = true;
                        break;
                    case ProccessedFileAction.keep:
                        rbActionKeep.Checked = true;
                        break;
                    case ProccessedFileAction.move:
                        rbActionMove.Checked = true;
                        break;
                    default:
                        rbActionKeep.Checked = true;
                        break;
                }
                chkEnableConfirmationAfterProcessing.Checked = chain.EnableConfirmationAfterProcessing;
                chkEnableConfirmationAfterProcessing.Enabled = true;
                tbArchiveFolder.Text = chain.ArchiveFolder;
                tbArchiveFolder.Enabled = true;
                bOutputPath.Enabled = true;
                cbMonitorizeFolder.Enabled = true;
                cbMonitorizeFolder.Checked = chain.MonitorFolder;
                tbMonitorizedPath.Text = chain.MonitoredPath;
                tbMonitorizedPath.Enabled = chain.MonitorFolder;
                lbMonitorFolder.Enabled = chain.MonitorFolder;
                bMonitorizedPath.Enabled = chain.MonitorFolder;
            }
        }

        /// <summary>
        /// Removes the chain grid rows one at a time and then adds one row per plugin of ch, in the
        /// chain's order. With null, the grid is left empty.
        /// </summary>
        private void ShowChainPlugins(eDocChain ch) {
            while(dgvChainPlugins.Rows.Count > 0) {
                dgvChainPlugins.Rows.RemoveAt(0);
            }
            if(ch != null) {
                bRenameChain.Enabled = false;
                foreach(eDocPlugin plugin in ch.Plugins) {
                    AddPlugin(dgvChainPlugins , plugin);
                }
            }
        }
        /// <summary>
        /// Copy and Delete need a selected chain. Add is only ever switched on here, when an
        /// available plugin is also selected; it is never switched off here.
        /// </summary>
        private void EnableChainButtons() {
            bool enable = false;
            if(cbChains.Items.Count > 0) {
                if(cbChains.SelectedIndex >= 0) {
                    enable = true;
                }
            }
            bChainCopy.Enabled = enable;
            bChainDelete.Enabled = enable;
            if(enable) {
                if(dgvAvailablePlugins.SelectedRows.Count > 0) {
                    bPluginAdd.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Stores the old chain's plugins, then builds an empty chain with a unique default name
        /// and a free ID taken from the combo items. Selecting it in the combo runs
        /// cbChains_SelectedIndexChanged, which saves and reshows. The explicit steps below make
        /// the new chain current, show its empty plugin list, and then store that empty grid into
        /// it.
        /// </summary>
        private void bChainNew_Click(object sender , EventArgs e) {
            if(MyUtils.currentPrinter == null) return;
            SaveSelectedCurrentChain();

            eDocChain newCh = new eDocChain();
            newCh.Name = GetChainName(Properties.Resources.ChainNameDefault);
            newCh.Description = "";
            newCh.DelProc = false;
            newCh.ID = MyUtils.GetFreeChainID(cbChains.Items);

            newCh.Printer = MyUtils.currentPrinter;

            int index = cbChains.Items.Add(newCh);
            cbChains.SelectedIndex = index;

            tbName.Text = newCh.Name;
            tbDescription.Text = "";
            MyUtils.currentPrinter.CurrentChain = newCh;
            MyUtils.currentPrinter.WriteCurrentChain();
            ShowChainPlugins(newCh);
            ShowChainProcessingSettings(newCh);

            SaveSelectedCurrentChain();
            EnableChainButtons();
        }
        /// <summary>
        /// Returns the row index of the first selected row, or -1 when nothing is selected. Both
        /// grids have MultiSelect off, so there is at most one.
        /// </summary>
        private int SelectedIndex(DataGridView dgv) {
            List<DataGridViewRow> lst = new List<DataGridViewRow>();
            foreach(DataGridViewRow dgr in dgv.SelectedRows) {
                lst.Add(dgr);
            }
            if(lst.Count == 0) return -1;
            return lst[0].Index;
        }

        private void ClearPlugins() {
            while(dgvAvailablePlugins.Rows.Count > 0) dgvAvailablePlugins.Rows.RemoveAt(0);
        }

        /// <summary>
        /// Appends the selected available plugin, as the same object, to the chain grid.
        /// EnableButtons then finds it already in the chain and disables Add, so the button cannot
        /// add a plugin twice.
        /// </summary>
        private void bAddPlugin_Click(object sender , EventArgs e) {
            int row = SelectedIndex(dgvAvailablePlugins);
            if(row >= 0) {
                eDocPlugin plugin = dgvAvailablePlugins.Rows[row].Tag as eDocPlugin;
                AddPlugin(dgvChainPlugins , plugin);
                EnableButtons(dgvAvailablePlugins);
                dgvChainPlugins.Focus();
            }
            isDirty = true;
        }
        /// <summary>
        /// Each row keeps its plugin object in Tag. Column 0 shows the name and column 1 the
        /// description, and the new row index is returned.
        /// </summary>
        private int AddPlugin(DataGridView dgv , eDocPlugin plugin) {
            int i = dgv.Rows.Add();
            DataGridViewRow dgvr = dgv.Rows[i];
            dgvr.Tag = plugin;
            dgvr.Cells[0].Value = plugin.Name;
            dgvr.Cells[1].Value = plugin.Description;
            return dgvr.Index;
        }

        /// <summary>
        /// Finds the chain-grid row whose plugin name equals plugin, ignoring case. Returns -1 when
        /// there is none.
        /// </summary>
        private int PluginRow(string plugin) {
            int iRow = -1;
            foreach(DataGridViewRow dgr in dgvChainPlugins.Rows) {
                eDocPlugin pl = dgr.Tag as eDocPlugin;
                if(pl.Name.ToLower() == plugin.ToLower()) {
                    iRow = dgr.Index;
                    break;
                }
            }
            return iRow;
        }
        /// <summary>
        /// Selects, in the other grid, the row with the same plugin name, ignoring case; the source
        /// grid is identified by its control Name. Coming from the available list, the chain grid
        /// is left with no selection when the plugin is not in the chain. The resulting
        /// SelectionChanged event is absorbed by the executeEnableButtons guard.
        /// </summary>
        private void SelectPairPlugin(DataGridView dgvSource , eDocPlugin plugin) {
            if(plugin == null) return;
            if(dgvSource.Name == "dgvAvailablePlugins") {
                foreach(DataGridViewRow dgr in dgvChainPlugins.Rows) {
                    eDocPlugin pl = dgr.Tag as eDocPlugin;
                    if(pl.Name.ToLower() == plugin.Name.ToLower()) {
                        SelectLine(dgvChainPlugins , dgr.Index);
                        return;
                    }
                }
                UnselectAllLines(dgvChainPlugins);
            }

            if(dgvSource.Name == "dgvChainPlugins") {
                foreach(DataGridViewRow dgr in dgvAvailablePlugins.Rows) {
                    eDocPlugin pl = dgr.Tag as eDocPlugin;
                    if(pl.Name.ToLower() == plugin.Name.ToLower()) {
                        SelectLine(dgvAvailablePlugins , dgr.Index);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Sets the plugin buttons from the selection in dgv. For the available list, Configure
        /// follows HasUI, Add is allowed only when the plugin is not yet in the chain, and Remove
        /// and the Move buttons are turned off. For the chain grid, Move Down needs a row below and
        /// Move Up a row above: in a three-row grid with row 2 selected, Down is off and Up is on.
        /// </summary>
        private void EnableButtons(DataGridView dgv) {
            if(executeEnableButtons) return;
            executeEnableButtons = true;
            if(dgv.Name.ToLower() == "dgvAvailablePlugins".ToLower()) {
                int ind = SelectedIndex(dgv);
                eDocPlugin plugin = null;
                if(ind >= 0) {
                    plugin = dgv.Rows[ind].Tag as eDocPlugin;
                }
                if(plugin != null) {
                    SelectPairPlugin(dgv , plugin);
                    crtPlugin = plugin;
                    bPluginConfigure.Enabled = plugin.HasUI;
                    int iRow = PluginRow(plugin.Name);
                    if(iRow < 0) {
                        bPluginAdd.Enabled = true;
                    }
                    else {
                        bPluginAdd.Enabled = false;
                    }
                }
                bPluginRemove.Enabled = false;
                bPluginMoveDown.Enabled = false;
                bPluginMoveUp.Enabled = false;
                if(ind < 0) {
                    bPluginAdd.Enabled = false;
                    bPluginConfigure.Enabled = false;
                    executeEnableButtons = false;
                    return;
                }
            }
            else {
                bPluginAdd.Enabled = false;
                bPluginRemove.Enabled = true;
                int ind = SelectedIndex(dgvChainPlugins);
                if(ind >= 0) {
                    bPluginRemove.Enabled = true;
                    eDocPlugin plugin = dgvChainPlugins.Rows[ind].Tag as eDocPlugin;
                    SelectPairPlugin(dgv , plugin);
                    if(ind < dgv.Rows.Count - 1) {
                        bPluginMoveDown.Enabled = true;
                    }
                    else {
                        bPluginMoveDown.Enabled = false;
                    }
                    if(ind > 0) {
                        bPluginMoveUp.Enabled = true;
                    }
                    else {
                        bPluginMoveUp.Enabled = false;
                    }
                    if(plugin != null) {
                        bPluginConfigure.Enabled = plugin.HasUI;
                        crtPlugin = plugin;
                    }
                }
            }
            executeEnableButtons = false;
        }
        /// <summary>
        /// Empties the chain's plugin list and refills it with the chain grid's plugins in row
        /// order.
        /// </summary>
        private void SavePlugins(eDocChain chain) {
            if(chain == null) return;
            while(chain.Plugins.Count > 0) chain.Plugins.RemoveAt(0);
            foreach(DataGridViewRow dgv in dgvChainPlugins.Rows) {
                eDocPlugin pl = dgv.Tag as eDocPlugin;
                chain.AddPlugin(pl);
            }
        }

        /// <summary>
        /// Removes the selected chain row and writes the shortened list into the current chain
        /// right away. EnableButtons turns Remove on for the chain grid, so it is turned off again
        /// when no rows are left.
        /// </summary>
        private void bRemovePlugin_Click(object sender , EventArgs e) {
            int row = SelectedIndex(dgvChainPlugins);
            if(row >= 0) {
                dgvChainPlugins.Rows.RemoveAt(row);
            }
            SaveSelectedCurrentChain();
            EnableButtons(dgvChainPlugins);
            if(dgvChainPlugins.Rows.Count == 0) {
                bPluginRemove.Enabled = false;
            }
        }

        /// <summary>
        /// Moves the single selected plugin up by removing its row and inserting a blank row one
        /// place higher. The blank row is then filled from the removed row object, which still
        /// holds its values. With rows A, B, C and B selected: removing gives A, C; inserting at 0
        /// gives (new), A, C; filling gives B, A, C. Setting CurrentCell moves the selection along
        /// with the plugin.
        /// </summary>
        private void bMoveUpPlugin_Click(object sender , EventArgs e) {
            int ind = SelectedIndex(dgvChainPlugins);
            if(ind <= 0) return;
            eDocPlugin plugin = dgvChainPlugins.Rows[ind].Tag as eDocPlugin;
            foreach(DataGridViewRow dgr in dgvChainPlugins.SelectedRows) {
                int row = dgr.Index;
                int row2 = dgr.Index;
                if(row - 1 < 0) continue;
                row--;
                dgvChainPlugins.Rows.RemoveAt(row2);
                dgvChainPlugins.Rows.Insert(row , 1);
                dgvChainPlugins.Rows[row].Tag = plugin;
                dgvChainPlugins.Rows[row].Cells[0].Value = dgr.Cells[0].Value;
                dgvChainPlugins.Rows[row].Cells[1].Value = dgr.Cells[1].Value;
                dgvChainPlugins.CurrentCell = dgvChainPlugins.Rows[row].Cells[0];
            }
            SaveSelectedCurrentChain();
            EnableButtons(dgvChainPlugins);
            isDirty = true;
        }

        /// <summary>
        /// Mirror of the move-up step, and it requires exactly one selected row. With rows A, B, C
        /// and B selected: removing index 1 gives A, C; inserting at 2 gives A, C, (new); filling
        /// gives A, C, B.
        /// </summary>
        private void bMoveDownPlugin_Click(object sender , EventArgs e) {
            int ind = SelectedIndex(dgvChainPlugins);
            if(ind < 0) return;
            eDocPlugin plugin = dgvChainPlugins.Rows[ind].Tag as eDocPlugin;
            if(dgvChainPlugins.SelectedRows.Count != 1) return;
            foreach(DataGridViewRow dgr in dgvChainPlugins.SelectedRows) {
                int row = dgr.Index;
                int row2 = dgr.Index;
                if(row + 1 >= dgvChainPlugins.Rows.Count) continue;
                row++;
                dgvChainPlugins.Rows.RemoveAt(row2);
                dgvChainPlugins.Rows.Insert(row , 1);
                dgvChainPlugins.Rows[row].Tag = plugin;
                dgvChainPlugins.Rows[row].Cells[0].Value = dgr.Cells[0].Value;
                dgvChainPlugins.Rows[row].Cells[1].Value = dgr.Cells[1].Value;
                dgvChainPlugins.CurrentCell = dgvChainPlugins.Rows[row].Cells[0];
            }
            SaveSelectedCurrentChain();
            EnableButtons(dgvChainPlugins);
            isDirty = true;
        }

        /// <summary>
        /// Wraps value in double quotes so that the Windows command-line parser reads it back as
        /// one argument. Backslashes before a quote are doubled and one more is added to escape the
        /// quote. Backslashes at the end are doubled so that they do not escape the closing quote,
        /// and other backslashes stay as they are. For example, C:\dir\ becomes "C:\dir\\", and
        /// null becomes "".
        /// </summary>
        private static string QuoteArgument(string value) {
            if(value == null) value = "";
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach(char c in value) {
                if(c == '\\') {
                    backslashes++;
                    continue;
                }
                if(c == '"') {
                    sb.Append('\\' , backslashes * 2 + 1);
                }
                else {
                    sb.Append('\\' , backslashes);
                }
                backslashes = 0;
                sb.Append(c);
            }
            sb.Append('\\' , backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        /// <summary>
        /// Opens the settings of a plugin that has a UI. Only exe plugins are handled: the program
        /// is started with /Config, the form's window handle, the language ID, and the quoted
        /// plugin, chain and printer names. It is not waited for; disposing the Process object only
        /// releases the handle. Start errors are shown in a message box.
        /// </summary>
        private void ConfigPlugin(eDocPlugin plugin) {
            if(plugin == null) return;
            if(!plugin.HasUI) return;
            string sPrinterName = cbEDocPrinters.SelectedItem.ToString();
            if(plugin.PluginType == pluginType.exe) {
                ProcessStartInfo si = new ProcessStartInfo();
                si.FileName = plugin.PluginPath;
                string sParams = "/Config";
                sParams += " /PARENTHWND=" + Handle.ToString();
                sParams += " /LANG=" + MyUtils.configParams.GetLanguageID();
                sParams += " /NAME=" + QuoteArgument(plugin.Name);
                sParams += " /CHAIN=" + QuoteArgument(Convert.ToString(cbChains.SelectedItem));
                sParams += " /PRINTER=" + QuoteArgument(sPrinterName);
                si.Arguments = sParams;
                try {
                    try {
                        UseWaitCursor = true;
                        // DoEvents lets the wait cursor appear before the start call blocks, and
                        // again lets it be removed afterwards.
                        Application.DoEvents();
                        using(Process p = Process.Start(si)) { }
                    }
                    catch(Exception ex) {
                        MessageBox.Show(ex.Message , Properties.Resources.pluginTitle);
                    }
                }
                finally {
                    UseWaitCursor = false;
                    Application.DoEvents();
                }
            }
            if(plugin.PluginType == pluginType.com) {

            }
            if(plugin.PluginType == pluginType.dll) {

            }
        }

        private void bConfigurePlugin_Click(object sender , EventArgs e) {
            ConfigPlugin(crtPlugin);
        }

        /// <summary>
        /// SaveValues runs first so that the source chain holds the current on-screen values before
        /// the copy is made. bFromCopy stops cbChains_SelectedIndexChanged from reacting when the
        /// copy is selected, so the controls are filled directly below.
        /// </summary>
        private void bChainCopy_Click(object sender , EventArgs e) {
            SaveValues(false);
            if(cbChains.SelectedIndex < 0) {
                EnableChainButtons();
                return;
            }
            bFromCopy = true;

            eDocChain sch = (eDocChain)cbChains.SelectedItem;
            eDocChain newCh = sch.GetRenamedCopy();

            int index = cbChains.Items.Add(newCh);
            cbChains.SelectedIndex = index;

            tbName.Text = newCh.Name;
            tbDescription.Text = newCh.Description;
            MyUtils.currentPrinter.CurrentChain = newCh;
            MyUtils.currentPrinter.WriteCurrentChain();

            ShowChainPlugins(newCh);
            ShowChainProcessingSettings(newCh);

            EnableChainButtons();
            bFromCopy = false;
        }

        /// <summary>
        /// Removes the selected chain from the combo only. The printer's list drops it the next
        /// time SaveChains rebuilds that list from the combo. The same index is then selected
        /// again, which picks the chain that moved up into that place, or the previous index when
        /// the last chain was removed: with three chains and index 2 deleted, index 1 is selected.
        /// </summary>
        private void bChainDelete_Click(object sender , EventArgs e) {
            int index = cbChains.SelectedIndex;
            if(index >= 0) {
                if(cbChains.Items.Count >= 1) {
                    cbChains.Items.RemoveAt(index);
                }
                if(index < cbChains.Items.Count) {
                    cbChains.SelectedIndex = index;
                }
                else {
                    if(index > 0) {
                        if(index - 1 < cbChains.Items.Count) {
                            cbChains.SelectedIndex = index - 1;
                        }
                    }
                }
                bRenameChain.Enabled = false;
            }
            if(cbChains.Items.Count == 0) {
                ShowChain(null);
            }
            if(MyUtils.currentPrinter != null) {
                // The printer is flagged whenever the button is clicked.
                MyUtils.currentPrinter.HasDeletedChains = true;
            }
            EnableChainButtons();
        }

        /// <summary>
        /// Renames the selected chain after checking that the name is not empty and that no other
        /// chain has the same name, ignoring case. On failure a message is shown and the old name
        /// is put back in the box. Processing and archive folders that still have their default
        /// values are changed to the new defaults, and the old folders are moved if possible.
        /// </summary>
        private void bRenameChain_Click(object sender , EventArgs e) {
            int index = cbChains.SelectedIndex;
            if(index >= 0) {
                string newName = tbName.Text.Trim();
                bRenameChain.Enabled = false;
                eDocChain prevCh = (eDocChain)(cbChains.SelectedItem);
                if(newName.Length == 0) {
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.ChainErrEmpty);
                    tbName.Text = prevCh.Name;
                    return;
                }

                for(int i = 0;i < cbChains.Items.Count;i++) {
                    if(i == index) continue;
                    eDocChain ch = (eDocChain)cbChains.Items[i];
                    if(newName.ToLower() == ch.Name.ToLower()) {
                        System.Windows.Forms.MessageBox.Show(Properties.Resources.ChainErrExists);
                        tbName.Text = prevCh.Name;
                        return;
                    }
                }
                bool isProcDefaultName = false;
                bool isArchiveDefaultName = false;

                // These compare the folders with the defaults computed while the chain still has
                // its old name.
                isProcDefaultName = prevCh.ProcessingFolder.ToLower() == prevCh.GetDefaultFolder(true).ToLower();
                isArchiveDefaultName = prevCh.ArchiveFolder.ToLower() == prevCh.GetDefaultFolder(false).ToLower();

                string chainName = prevCh.Name;
                prevCh.Name = newName;

                // Removing and re-adding the item makes the combo display the new name. It also
                // moves the chain to the end of the list.
                cbChains.Items.RemoveAt(index);
                index = cbChains.Items.Add(prevCh);
                if(isProcDefaultName) {
                    prevCh.ProcessingFolder = prevCh.GetDefaultFolder(true);
                    if(!Directory.Exists(prevCh.ProcessingFolder)) {
                        try {
                            // Two GetDirectoryName calls strip the last two parts of the new
                            // default path. For a default such as D:\Root\NewName\Proc this gives
                            // D:\Root, so D:\Root\OldName is moved to D:\Root\NewName. Any error
                            // is ignored.
                            string src = Path.GetDirectoryName(Path.GetDirectoryName(prevCh.ProcessingFolder)) + @"\" + chainName;
                            string dst = Path.GetDirectoryName(Path.GetDirectoryName(prevCh.ProcessingFolder)) + @"\" + prevCh.Name;
                            Directory.Move(src , dst);
                        }
                        catch { }
                    }
                }
                if(isArchiveDefaultName) {
                    prevCh.ArchiveFolder = prevCh.GetDefaultFolder(false);
                    if(!Directory.Exists(prevCh.ArchiveFolder)) {
                        try {
                            string src = Path.GetDirectoryName(Path.GetDirectoryName(prevCh.ArchiveFolder)) + @"\" + chainName;
                            string dst = Path.GetDirectoryName(Path.GetDirectoryName(prevCh.ArchiveFolder)) + @"\" + prevCh.Name;
                            Directory.Move(src , dst);
                        }
                        catch { }
                    }
                }

                tbArchiveFolder.Text = prevCh.ArchiveFolder;
                tbProcessingFolder.Text = prevCh.ProcessingFolder;
                cbAskFolder.Checked = prevCh.AskFolder;
                chkEnableConfirmationAfterProcessing.Checked = prevCh.EnableConfirmationAfterProcessing;

                isDirty = false;

                // Selecting the item raises cbChains_SelectedIndexChanged, which stores the
                // controls into the renamed chain and shows it again.
                cbChains.SelectedIndex = index;
            }
            isDirty = false;
            EnableChainButtons();
            bRenameChain.Enabled = false;
        }
        private void tbName_TextChanged(object sender , EventArgs e) {
            bRenameChain.Enabled = true;
        }

        private void SavePrinterChains(string printer) {
            if(printer.Trim().Length == 0) return;
        }
        /// <summary>
        /// Saves the on-screen values, the program parameters and the current chain, then calls
        /// WriteValues for every printer in the combo, not only the current one. With bHide the
        /// drop zone is shown again and the form closes with DialogResult.OK. Afterwards the
        /// current chain reloads its plugins.
        /// </summary>
        private void SaveAll(bool bHide) {
            SaveValues(true);
            MyUtils.configParams.SaveReg();
            if(MyUtils.currentPrinter != null)
                MyUtils.currentPrinter.WriteCurrentChain();

            foreach(eDocPrinter printer in cbEDocPrinters.Items) {
                printer.WriteValues();
            }
            if(bHide) {
                MyUtils.configDisplayed = false;
                MyUtils.SetDropZoneVisible(true);
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
            isDirty = false;
            if(MyUtils.currentPrinter != null) {
                if(MyUtils.currentPrinter.CurrentChain != null) {
                    MyUtils.currentPrinter.CurrentChain.LoadPlugins();
                }
            }
        }

        /// <summary>
        /// Stores the values without closing. SaveValues does not call configParams.SaveReg; only
        /// SaveAll does.
        /// </summary>
        private void bApply_Click(object sender , EventArgs e) {
            SaveValues(true);
        }

        private void FConfig_FormClosing(object sender , FormClosingEventArgs e) {
        }

        /// <summary>
        /// Copies the monitoring flag into the current chain, if there is one, and enables the path
        /// controls to match.
        /// </summary>
        private void SetMonitorFolder(bool value) {

            if(MyUtils.currentPrinter != null) {
                if(MyUtils.currentPrinter.CurrentChain != null) {
                    MyUtils.currentPrinter.CurrentChain.MonitorFolder = value;
                }
            }
            tbMonitorizedPath.Enabled = value;
            lbMonitorFolder.Enabled = value;
            bMonitorizedPath.Enabled = value;
        }

        /// <summary>
        /// Only adjusts which controls are enabled. The chain gets the flag when the values are
        /// saved.
        /// </summary>
        private void cbMonitorizeFolder_CheckedChanged(object sender , EventArgs e) {
            isDirty = true;
            tbMonitorizedPath.Enabled = cbMonitorizeFolder.Checked;
            bMonitorizedPath.Enabled = cbMonitorizeFolder.Checked;
            lbMonitorFolder.Enabled = cbMonitorizeFolder.Checked;
        }

        /// <summary>
        /// CellClick runs before CellDoubleClick and has already set crtPlugin to the plugin of the
        /// clicked row.
        /// </summary>
        private void dgvChainPlugins_CellDoubleClick(object sender , DataGridViewCellEventArgs e) {
            ConfigPlugin(crtPlugin);
        }

        private void dgvAvailablePlugins_CellDoubleClick(object sender , DataGridViewCellEventArgs e) {
            ConfigPlugin(crtPlugin);
        }

        /// <summary>
        /// Wired to tbArchiveFolder.TextChanged.
        /// </summary>
        private void tbOutputPath_TextChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        /// <summary>
        /// Shared by the monitored-path and processing-folder text boxes.
        /// </summary>
        private void tbMonitorizedPath_TextChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        private void cbAutostart_CheckedChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        private void cbAskOptions_CheckedChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        private void rbActionDelete_CheckedChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        private void rbActionMove_CheckedChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        private void rbActionKeep_CheckedChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        private void cbAskChain_CheckedChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        /// <summary>
        /// Clicks and selection changes in either grid lead to EnableButtons, which also selects
        /// the matching row in the other grid.
        /// </summary>
        private void dgvAvailablePlugins_CellClick(object sender , DataGridViewCellEventArgs e) {
            EnableButtons(dgvAvailablePlugins);
        }

        private void dgvChainPlugins_CellClick(object sender , DataGridViewCellEventArgs e) {
            EnableButtons(dgvChainPlugins);
        }

        private void dgvAvailablePlugins_SelectionChanged(object sender , EventArgs e) {
            EnableButtons(dgvAvailablePlugins);
        }

        private void dgvChainPlugins_SelectionChanged(object sender , EventArgs e) {
            EnableButtons(dgvChainPlugins);
        }

        /// <summary>
        /// Same folder-picking pattern as for the monitored path, applied to the processing folder.
        /// </summary>
        private void btIntermediateFolder_Click(object sender , EventArgs e) {
            using(FolderBrowserDialog fb = new FolderBrowserDialog()) {
                fb.ShowNewFolderButton = true;
                string s = "";
                if(tbProcessingFolder.Text.Trim().Length != 0) {
                    if(Directory.Exists(tbProcessingFolder.Text)) {
                        s = tbProcessingFolder.Text;
                    }
                }
                fb.SelectedPath = s;
                if(fb.ShowDialog() == DialogResult.OK) {
                    tbProcessingFolder.Text = fb.SelectedPath;
                }

            }
            isDirty = true;
        }

        private void cbAskFolder_CheckedChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        private void cbLang_SelectedIndexChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        private void tbDescription_TextChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        /// <summary>
        /// Blocks path separators, wildcard, dot and list characters as they are typed, because the
        /// chain name is used as a directory name when a chain is renamed.
        /// </summary>
        private void tbName_KeyPress(object sender , KeyPressEventArgs e) {
            string sForbidden = "\\/:?*<>|.;,";
            if(sForbidden.IndexOf(e.KeyChar) >= 0) {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Clears the shared plugin list, reads the printer information again, makes sure a current
        /// printer is set, and reloads the printer combo, which also reloads every tab. fromLoad is
        /// reset in finally so that a failure during LoadPrinters does not leave saving switched
        /// off.
        /// </summary>
        private void btnRefreshPlugins_Click(object sender , EventArgs e) {
            try {
                Cursor = Cursors.WaitCursor;
                MyUtils.availablePlugins.Clear();
                MyUtils.ReadEDocPrintersInfo(false , true , true);
                if(MyUtils.currentPrinter == null) {
                    if(MyUtils.eDocPrinters.Count > 0) {
                        MyUtils.currentPrinter = MyUtils.eDocPrinters[0];
                        MyUtils.configParams.currentPrinterReg = MyUtils.currentPrinter.Name;
                    }
                }
                LoadPrinters();
            }
            catch(Exception ex) {
                MessageBox.Show(ex.Message , Properties.Resources.pluginTitle);
            }
            finally {
                fromLoad = false;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Export, Copy, Rename and Delete each need a selected profile whose text is not empty.
        /// </summary>
        private void EnableEsfxButtons() {
            btnExport.Enabled = cmbEsfx.SelectedItem != null && cmbEsfx.SelectedItem.ToString().Length > 0;
            btnCopy.Enabled = cmbEsfx.SelectedItem != null && cmbEsfx.SelectedItem.ToString().Length > 0;
            btnRename.Enabled = cmbEsfx.SelectedItem != null && cmbEsfx.SelectedItem.ToString().Length > 0;
            btnDelete.Enabled = cmbEsfx.SelectedItem != null && cmbEsfx.SelectedItem.ToString().Length > 0;
        }

        /// <summary>
        /// Lists the languages and selects the stored index. A stored -1 selects index 1. An index
        /// beyond the list selects nothing, and the next SaveValues then stores -1.
        /// </summary>
        private void SetLanguages() {
            cbLang.Items.Clear();
            if(MyUtils.languages != null) {
                foreach(Language lang in MyUtils.languages) {
                    cbLang.Items.Add(lang);
                }
                if(cbLang.Items.Count > 0 && MyUtils.configParams.language < cbLang.Items.Count) {
                    if(MyUtils.configParams.language != -1) {
                        cbLang.SelectedIndex = MyUtils.configParams.language;
                    }
                    else {
                        cbLang.SelectedIndex = 1;
                    }
                }
            }
        }
        /// <summary>
        /// Lists only the profile files of the current printer that exist on disk, and selects the
        /// one named in printer.esfxList.CurrentEsfx, ignoring case. Otherwise the first listed
        /// profile is selected and recorded as current; with no files, an empty name is recorded.
        /// The selection raises cmbEsfx_SelectedIndexChanged, which marks the form dirty.
        /// </summary>
        public void ShowEsfx( eDocPrinter printer) {
            if(printer == null) return;
            cmbEsfx.Items.Clear();
            foreach(ESFXFile esfx in MyUtils.currentPrinter.esfxList.ESFXFiles) {
				if (System.IO.File.Exists(esfx.FilePath))
				{
					int k = cmbEsfx.Items.Add(esfx);
					if (esfx.FileName.ToLower() == printer.esfxList.CurrentEsfx.ToLower())
					{
						cmbEsfx.SelectedIndex = k;
					}
				}
			}
			if (cmbEsfx.SelectedIndex < 0)
			{
				if (cmbEsfx.Items.Count > 0)
				{
					cmbEsfx.SelectedIndex = 0;
					printer.esfxList.CurrentEsfx = ((ESFXFile)cmbEsfx.SelectedItem).FileName;
				}
				else
				{
					printer.esfxList.CurrentEsfx = "";
				}
			}
			EnableEsfxButtons();
        }

        /// <summary>
        /// Copies a chosen .esfx file into the printer's profile folder, creating the folder if
        /// needed. If a file with that name already exists, the Name dialog asks for a different
        /// name, using the existing names as input. The list is then reloaded so that the imported
        /// file can be selected, and errors other than the plain copy failure are ignored.
        /// </summary>
        private void btnImport_Click(object sender , EventArgs e) {
            if(MyUtils.currentPrinter == null) return;
            string esfxFolder = MyUtils.currentPrinter.esfxList.EsfFolder;
            if(!Directory.Exists(esfxFolder)) {
                try {
                    Directory.CreateDirectory(esfxFolder);
                }
                catch { }
            }
            using(OpenFileDialog fd = new OpenFileDialog()) {
                fd.Filter = "ESFX "+Properties.Resources.files+"|*.esfx";
                if(fd.ShowDialog() == DialogResult.OK) {
                    // The copy keeps the chosen file name with its extension changed to .esfx; for
                    // example, report.ESFX is stored as report.esfx.
                    string copyPath = Path.Combine(esfxFolder , Path.ChangeExtension(Path.GetFileName(fd.FileName) , ".esfx"));
                    try {
                        string fileImported = "";
                        if(File.Exists(copyPath)) {
                            List<string> names = new List<string>();
                            if(Directory.Exists(esfxFolder)) {
                                try {
                                    string[] files = Directory.GetFiles(esfxFolder , "*.esfx");
                                    foreach(string file in files) {
                                        names.Add(Path.GetFileNameWithoutExtension(file));
                                    }
                                }
                                catch { }
                            }
                            using(Name dlg = new Name(names.ToArray(),Properties.Resources.importEsfx,Properties.Resources.nameEsfx)) {
                                if(dlg.ShowDialog() == DialogResult.OK) {
                                    string path = fd.FileName;
                                    string newPath = Path.Combine(esfxFolder , dlg.NewName + ".esfx");
                                    File.Copy(path , newPath);
                                    fileImported = newPath;
                                }
                            }
                        }
                        else {
                            try {
                                File.Copy(fd.FileName , copyPath);
                                fileImported = copyPath;
                            }
                            catch(Exception ex) {
                                System.Windows.Forms.MessageBox.Show(ex.Message);
                            }
                        }
                        MyUtils.currentPrinter.esfxList.ReloadEsfxFiles(fileImported);
                        ShowEsfx(MyUtils.currentPrinter);
                        if(fileImported.Length > 0)
                            System.Windows.Forms.MessageBox.Show(Properties.Resources.esfxImported);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Copies the selected profile file to a place the user chooses. The suggested name is the
        /// profile name plus .esfx, and an existing target file is overwritten.
        /// </summary>
        private void btnExport_Click(object sender , EventArgs e) {
            if(cmbEsfx.SelectedIndex < 0) return;
            ESFXFile currentEsfx = (ESFXFile)cmbEsfx.SelectedItem;
            using(SaveFileDialog sfd = new SaveFileDialog()) {
                sfd.FileName = currentEsfx.FileName + ".esfx";
                sfd.Filter = "ESFX " + Properties.Resources.files + "|*.esfx";

                if(sfd.ShowDialog() == DialogResult.OK) {
                    try {
                        if(File.Exists(currentEsfx.FilePath)) {
                            File.Copy(currentEsfx.FilePath , sfd.FileName , true);
                        }
                        System.Windows.Forms.MessageBox.Show(Properties.Resources.esfxExported);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Returns true when no profile of the current printer has this name, ignoring case.
        /// </summary>
        private bool CheckProfile( string name) {
            foreach(ESFXFile pr in MyUtils.currentPrinter.esfxList.ESFXFiles) {
                if(pr.FileName.ToLower() == name.ToLower()) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a free name for a copy. The first try is the NewCopy text, a space and the
        /// profile name. When that is taken, " (n) " is inserted after the first word of NewCopy,
        /// with n counting from 2. If NewCopy were "Copy of" and the profile "Std", the tries would
        /// be "Copy of Std", then "Copy (2) of Std", "Copy (3) of Std" and so on.
        /// </summary>
        private string NewName( string profileName) {
            string name = Properties.Resources.NewCopy+" " + profileName;
            if(!CheckProfile(name)) {
                int val = 2;
                while(true) {
                    int i = Properties.Resources.NewCopy.IndexOf(" ");
                    string part1 = Properties.Resources.NewCopy;
                    string part2 = "";
                    if(i > 0) {
                        part2 = part1.Substring(i + 1);
                        part1 = part1.Substring(0,i);
                    }
                    name = part1+" (" + val + ") " + part2 + " " + profileName;
                    if(CheckProfile(name)) {
                        break;
                    }
                    val++;
                }
            }
            return name;
        }

        /// <summary>
        /// Offers a free copy name through the Name dialog and copies the selected profile file
        /// under the name entered. The list is then reloaded with the new file to be selected. Copy
        /// and folder errors are ignored.
        /// </summary>
        private void btnCopy_Click(object sender , EventArgs e) {
            if(cmbEsfx.SelectedIndex< 0) return;
            string esfxFolder = MyUtils.currentPrinter.esfxList.EsfFolder;
            if(!Directory.Exists(esfxFolder)) {
                try {
                    Directory.CreateDirectory(esfxFolder);
                }
                catch { }
            }
            try {
                List<string> names = new List<string>();
                if(Directory.Exists(esfxFolder)) {
                    string[] files = Directory.GetFiles(esfxFolder , "*.esfx");
                    foreach(string file in files) {
                        names.Add(Path.GetFileNameWithoutExtension(file));
                    }
                }
                using(Name dlg = new Name(names.ToArray() , Properties.Resources.copyEsfx,Properties.Resources.nameEsfx)) {
                    dlg.NewName = NewName(cmbEsfx.SelectedItem.ToString());
                    if(dlg.ShowDialog() == DialogResult.OK) {
                        string path = Path.Combine(esfxFolder , cmbEsfx.SelectedItem.ToString() + ".esfx");
                        string newPath = Path.Combine(esfxFolder , dlg.NewName + ".esfx");
                        if(File.Exists(path)) {
                            try {
                                File.Copy(path , newPath);
                            }
                            catch { }
                        }
                        MyUtils.currentPrinter.esfxList.ReloadEsfxFiles(newPath);
                        ShowEsfx(MyUtils.currentPrinter);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Same flow as copying, but the dialog starts with the current name and the file is moved
        /// instead of copied.
        /// </summary>
        private void btnRename_Click(object sender , EventArgs e) {
            if(cmbEsfx.SelectedIndex < 0) return;
            string esfxFolder = MyUtils.currentPrinter.esfxList.EsfFolder;
            if(!Directory.Exists(esfxFolder)) {
                try {
                    Directory.CreateDirectory(esfxFolder);
                }
                catch { }
            }
            try {
                List<string> names = new List<string>();
                if(Directory.Exists(esfxFolder)) {
                    string[] files = Directory.GetFiles(esfxFolder , "*.esfx");
                    foreach(string file in files) {
                        names.Add(Path.GetFileNameWithoutExtension(file));
                    }
                }
                using(Name dlg = new Name(names.ToArray(), Properties.Resources.renameEsfx,Properties.Resources.nameEsfx)) {
                    dlg.NewName = cmbEsfx.SelectedItem.ToString();
                    if(dlg.ShowDialog() == DialogResult.OK) {
                        string path = Path.Combine(esfxFolder , cmbEsfx.SelectedItem.ToString() + ".esfx");
                        string newPath = Path.Combine(esfxFolder , dlg.NewName + ".esfx");
                        if(File.Exists(path)) {
                            try {
                                File.Move(path , newPath);
                            }
                            catch { }
                        }
                        MyUtils.currentPrinter.esfxList.ReloadEsfxFiles(newPath);
                        ShowEsfx(MyUtils.currentPrinter);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Deletes the selected profile file after a Yes answer. The list is then reloaded with no
        /// file named, so ShowEsfx selects the first remaining profile.
        /// </summary>
        private void btnDelete_Click(object sender , EventArgs e) {
            if(cmbEsfx.SelectedIndex < 0) return;
            ESFXFile currentEsfx = (ESFXFile)cmbEsfx.SelectedItem;
            try {
                if(File.Exists(currentEsfx.FilePath)) {
                    DialogResult dr = System.Windows.Forms.MessageBox.Show(Properties.Resources.askDeleteEsfx , "eDoc Drop Zone" ,
                        MessageBoxButtons.YesNo , MessageBoxIcon.Question , MessageBoxDefaultButton.Button1);
                    if(dr == DialogResult.Yes) {
                        File.Delete(currentEsfx.FilePath);
                        MyUtils.currentPrinter.esfxList.ReloadEsfxFiles("");
                        ShowEsfx(MyUtils.currentPrinter);
                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// The Action tab and the folder tab's action group depend on each other. While an action
        /// is enabled, the file action is forced to Keep and its three radio buttons are locked.
        /// Turning the action off only unlocks them.
        /// </summary>
        private void EnableActionFields() {
            lblActionType.Enabled = chkEnableAction.Checked;
            cmbActionType.Enabled = chkEnableAction.Checked;
            lblProcess.Enabled = chkEnableAction.Checked;
            txtProcess.Enabled = chkEnableAction.Checked;
            btnBrowseProcess.Enabled = chkEnableAction.Checked;
            lblCommandLine.Enabled = chkEnableAction.Checked;
            txtCommandline.Enabled = chkEnableAction.Checked;
            btnSelectVariablesForCommandline.Enabled = chkEnableAction.Checked;
            if(chkEnableAction.Checked) {
                rbActionDelete.Checked = false;
                rbActionMove.Checked = false;
                rbActionKeep.Checked = true;
                rbActionDelete.Enabled = false;
                rbActionMove.Enabled = false;
                rbActionKeep.Enabled = false;
            }
            else {
                rbActionDelete.Enabled = true;
                rbActionMove.Enabled = true;
                rbActionKeep.Enabled = true;
            }
        }

        /// <summary>
        /// An empty selection becomes the first type, which raises this combo's change handler once
        /// more. The process path and command-line controls are enabled only for actionProcess.
        /// </summary>
        private void EnableActionTypeFields() {
            if(cmbActionType.SelectedIndex < 0) cmbActionType.SelectedIndex = 0;
            bool b = cmbActionType.SelectedIndex == (int)actionTypeEx.actionProcess;
            lblProcess.Enabled = b;
            txtProcess.Enabled = b;
            btnBrowseProcess.Enabled = b;
            lblCommandLine.Enabled = b;
            txtCommandline.Enabled = b;
            btnSelectVariablesForCommandline.Enabled = b;
        }

        private void chkEnableAction_CheckedChanged(object sender , EventArgs e) {
            EnableActionFields();
            EnableActionTypeFields();
            isDirty = true;
        }

        private void cmbActionType_SelectedIndexChanged(object sender , EventArgs e) {
            EnableActionTypeFields();
            isDirty = true;
        }

        /// <summary>
        /// Inserts a variable at the caret of t, or in place of its selected text. For an item text
        /// that holds parentheses, only the part after the first "(" is used, with trailing ")"
        /// removed, so "Name (X)" inserts "X".
        /// </summary>
        private void ItemClicked(TextBox t , string variable) {
            if(variable.Contains("(")) {
                variable = variable.Substring(variable.IndexOf("(") + 1).TrimEnd(new char[] { ')' });
            }
            t.SelectedText = variable;
        }
        /// <summary>
        /// Inserts the clicked item's text at the caret, or in place of the selected text.
        /// </summary>
        private void cmsVariablesForCommandline_ItemClicked(object sender , ToolStripItemClickedEventArgs e) {
            if(e.ClickedItem != null) {
                txtCommandline.SelectedText = e.ClickedItem.Text;
            }
        }

        /// <summary>
        /// Opens the file dialog on the desktop with only .exe files listed. RestoreDirectory puts
        /// the process's current directory back after the dialog closes.
        /// </summary>
        private void btnBrowseProcess_Click(object sender , EventArgs e) {
            using(OpenFileDialog ofd = new OpenFileDialog()) {
                ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                ofd.Filter = "exe files (*.exe)|*.exe";
                ofd.FilterIndex = 2;
                ofd.RestoreDirectory = true;

                if(ofd.ShowDialog() == DialogResult.OK) {
                    txtProcess.Text = ofd.FileName;
                }
            }
        }

        /// <summary>
        /// Opens the variables menu just below the button's lower-left corner, in screen
        /// coordinates.
        /// </summary>
        private void btnSelectVariablesForCommandline_Click(object sender , EventArgs e) {
            cmsVariablesForCommandline.Show(btnSelectVariablesForCommandline.PointToScreen(new Point(0 , btnSelectVariablesForCommandline.Height)));
        }

        private void txtProcess_TextChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        private void txtCommandline_TextChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        private void cmbEsfx_SelectedIndexChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        private void chkEnableConfirmationAfterProcessing_CheckedChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        private void cmsVariablesForDestinationFolder_ItemClicked(object sender , ToolStripItemClickedEventArgs e) {
            if(e.ClickedItem != null) {
                txtDestinationFolder.SelectedText = e.ClickedItem.Text;
            }
        }

        private void cmsVariablesForFilename_ItemClicked(object sender , ToolStripItemClickedEventArgs e) {
            if(e.ClickedItem != null) {
                txtFilename.SelectedText = e.ClickedItem.Text;
            }
        }

        private void btnSelectVariablesDestinationFolder_Click(object sender , EventArgs e) {
            cmsVariablesForDestinationFolder.Show(btnSelectVariablesDestinationFolder.PointToScreen(new Point(0,btnSelectVariablesDestinationFolder.Height)));
        }

        private void btnSelectVariablesFilename_Click(object sender , EventArgs e) {
            cmsVariablesForFilename.Show(btnSelectVariablesFilename.PointToScreen(new Point(0,btnSelectVariablesFilename.Height)));
        }

        private void btnBrowseDestinationFolder_Click(object sender , EventArgs e) {
            using(FolderBrowserDialog fb = new FolderBrowserDialog()) {
                fb.ShowNewFolderButton = true;
                string s = "";
                if(txtDestinationFolder.Text.Trim().Length != 0) {
                    if(Directory.Exists(txtDestinationFolder.Text)) {
                        s = txtDestinationFolder.Text;
                    }
                }
                fb.SelectedPath = s;
                if(fb.ShowDialog() == DialogResult.OK) {
                    txtDestinationFolder.Text = fb.SelectedPath;
                }

            }
        }

        private void txtDestinationFolder_TextChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        private void txtFilename_TextChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        private void nudCounterStart_ValueChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        private void cmbIfDestExistsAction_SelectedIndexChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        private void rdbUseDialog_CheckedChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        private void rdbDontUseDialog_CheckedChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        private void chkRememberSelectedFolder_CheckedChanged(object sender , EventArgs e) {
            isDirty = true;
        }

        /// <summary>
        /// Unlike the other option handlers, this writes the flag into the current printer at once
        /// instead of waiting for SaveValues.
        /// </summary>
        private void chkEnablePlugins_CheckedChanged(object sender , EventArgs e) {
            if(MyUtils.currentPrinter != null)
                MyUtils.currentPrinter.EnablePlugin = chkEnablePlugins.Checked;
            isDirty = true;
        }

		private void bSaveESFX_Click(object sender, EventArgs e)
		{

		}

        private void FConfig_VisibleChanged(object sender , EventArgs e) {
           
        }
    }
}
