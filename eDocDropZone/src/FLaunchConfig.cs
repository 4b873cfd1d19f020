/*
 * Edits the printers, chains and plugins held in MyUtils and copies the edits back into those same
 * objects. Load and LoadPrinters fill the printer combo. Its SelectedIndexChanged handler fills
 * the chain combo and the available-plugins grid, and picking a chain fills the chain-plugins grid
 * and the folder tab. Change handlers set isDirty. SaveValues copies the controls into
 * MyUtils.currentPrinter.CurrentChain, and SaveChains rebuilds the printer's chain list from the
 * combo items. fromLoad stops saves while controls are being filled in code. OK writes the
 * registry and printer values, and closing the form by any route shows the drop zone again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Management;

using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;

namespace eDocDropZone
{
    public partial class FLaunchConfig : Form
    {
        /// <summary>
        /// Set by the change handlers and by the edit buttons. SaveDirty and the chain-selection
        /// handler copy the controls into the model only while it is true. It is reset after each
        /// programmatic fill, because setting Text or Checked in code raises the same handlers that
        /// a user edit does.
        /// </summary>
        private bool isDirty = false;
        /// <summary>
        /// The last plugin picked in either grid, set by EnableButtons. The Configure button and
        /// both double-click handlers use it. Clearing a grid selection does not reset it.
        /// </summary>
        private eDocPlugin crtPlugin = null;
        /// <summary>
        /// True while Load or LoadPrinters fill the printer combo. During that time SaveDirty and
        /// the chain-selection handler skip saving, so a half-filled form is never copied into the
        /// model.
        /// </summary>
        public bool fromLoad = false;
        /// <summary>
        /// Guards EnableButtons against running inside itself. SelectPairPlugin changes the
        /// selection of the other grid, which raises its SelectionChanged event, which calls
        /// EnableButtons again.
        /// </summary>
        private bool executeEnableButtons = false;
        /// <summary>
        /// Lowers TopMost one tick after the form is raised, so the dialog comes to the front once
        /// but does not stay above other windows.
        /// </summary>
        internal System.Windows.Forms.Timer displayTimer = new System.Windows.Forms.Timer();

        public FLaunchConfig(bool isConfig)
        {
            InitializeComponent();
            // 1000 ms, so the form stays topmost for about one second after Load or DisplayForm.
            displayTimer.Interval = 1000;
            displayTimer.Tick += new EventHandler(displayTimer_Tick);
        }
        private void displayTimer_Tick(Object sender, EventArgs e)
        {
            // Stopped first, so each Start gives exactly one tick.
            displayTimer.Stop();
            this.TopMost = false;
        }

        private void FLaunchConfig_Load(object sender, EventArgs e)
        {
            // Raised in front of other windows for one timer tick.
            this.TopMost = true;
            displayTimer.Start();
            // Marks the dialog as open and hides the drop zone. bCancel_Click and FormClosing
            // reverse both steps.
            MyUtils.configDisplayed = true;
            MyUtils.SetDropZoneVisible(false);
            int selectedPrinterIndex = -1;
            // The SelectedIndex assignment below raises cbEDocPrinters_SelectedIndexChanged. With
            // fromLoad set, its SaveDirty call returns without saving.
            fromLoad = true;

            if (MyUtils.eDocPrinters != null)
            {
                foreach (eDocPrinter printer in MyUtils.eDocPrinters)
                {
                    int index = cbEDocPrinters.Items.Add(printer);
                    // An empty stored name skips matching entirely, so the fallback below picks
                    // the first printer.
                    if (MyUtils.configParams.currentPrinterReg.Length != 0)
                    {
                        // The match ignores case, so a stored name "pdf" matches a printer named
                        // "PDF". If several printers match, the last one wins.
                        if (printer.Name.ToLower() == MyUtils.configParams.currentPrinterReg.ToLower())
                        {
                            selectedPrinterIndex = index;
                            MyUtils.currentPrinter = printer;
                        }
                    }
                }
            }
            // No stored match: the first printer becomes current, and its name replaces the stored
            // name, so the next registry save records it.
            if (selectedPrinterIndex < 0)
            {
                if (cbEDocPrinters.Items.Count > 0)
                {
                    eDocPrinter ePrinter = (eDocPrinter)cbEDocPrinters.Items[0];
                    selectedPrinterIndex = 0;
                    MyUtils.currentPrinter = ePrinter;
                    MyUtils.configParams.currentPrinterReg = MyUtils.currentPrinter.Name;
                }
            }

            if (selectedPrinterIndex > -1)
            {
                // This raises the printer handler, which fills cbChains and the available grid and
                // selects the printer's current chain.
                cbEDocPrinters.SelectedIndex = selectedPrinterIndex;
            }

            if (MyUtils.currentPrinter != null)
            {
                if (MyUtils.currentPrinter.CurrentChain != null)
                {
                    // On a DropDownList combo, setting Text selects an item with that text if one
                    // exists. When none does, SelectedItem can stay null, and the next check falls
                    // back to the first chain.
                    cbChains.Text = MyUtils.currentPrinter.CurrentChain.Name;
                }
                if (cbChains.SelectedItem == null)
                {
                    if (cbChains.Items.Count > 0)
                    {
                        cbChains.SelectedIndex = 0;
                        MyUtils.currentPrinter.CurrentChain = (eDocChain)cbChains.SelectedItem;
                    }
                }

                if (MyUtils.currentPrinter.CurrentChain != null)
                {
                    tbOutputPath.Text = MyUtils.currentPrinter.CurrentChain.ArchiveFolder;
                    tbDescription.Text = MyUtils.currentPrinter.CurrentChain.Description;
                    tbName.Text = MyUtils.currentPrinter.CurrentChain.Name;
                    // An ActionFile value that is none of the three listed values is shown as
                    // delete.
                    switch (MyUtils.currentPrinter.CurrentChain.ActionFile)
                    {
                        case ProccessedFileAction.delete: rbActionDelete.Checked = true; break;
                        case ProccessedFileAction.keep: rbActionKeep.Checked = true; break;
                        case ProccessedFileAction.move: rbActionMove.Checked = true; break;
                        default: rbActionDelete.Checked = true; break;
                    }
                    tbIntermediateFolder.Text = MyUtils.currentPrinter.CurrentChain.ProcessingFolder;
                    cbAskFolder.Checked = MyUtils.currentPrinter.CurrentChain.AskFolder;
                }
                // Comes from the printer, not the chain, so it is set even when the printer has no
                // chain.
                cbAskChain.Checked = MyUtils.currentPrinter.AskChain;
            }

            // Every plugin button starts disabled. EnableButtons turns them on once a grid row is
            // picked.
            bPluginMoveDown.Enabled = false;
            bPluginMoveUp.Enabled = false;
            bPluginAdd.Enabled = false;
            bPluginRemove.Enabled = false;
            bPluginConfigure.Enabled = false;

            EnableChainButtons();
            // Clears any row selection left by the fills above, so no plugin appears picked when
            // the dialog opens.
            UnselectAllLines(dgvChainPlugins);
            UnselectAllLines(dgvAvailablePlugins);

            cbEDocPrinters.Focus();
            // Filling the controls above raised their change handlers. Without this reset, the
            // first chain switch would save values that nobody edited.
            isDirty = false;
            // The printer can no longer be switched from the dialog. Only Load and LoadPrinters
            // change the selected printer.
            this.cbEDocPrinters.Enabled = false;
            this.cbAskChain.Visible = false;
            this.fromLoad = false;
        }

        private void UnselectAllLines(DataGridView dgv)
        {
            // Each deselection can raise SelectionChanged, which leads to EnableButtons.
            for (int i = 0; i < dgv.Rows.Count; i++)
            {
                dgv.Rows[i].Selected = false;
            }
        }
        private void UnselectLine(DataGridView dgv, int row)
        {
            // Out-of-range rows are ignored, including the -1 that SelectedIndex returns when no
            // row is selected.
            if (row < 0) return;
            if (row >= dgv.Rows.Count) return;

            dgv.Rows[row].Selected = false;
        }
        private void SelectLine(DataGridView dgv, int row)
        {
            // Same range rule as UnselectLine: a row below 0 or at or past Rows.Count does
            // nothing.
            if (row < 0) return;
            if (row >= dgv.Rows.Count) return;

            dgv.Rows[row].Selected = true;
        }

        private void SaveChains()
        {
            // Needs both a current printer and a selected chain. Without either, nothing is
            // written.
            if (MyUtils.currentPrinter == null) return;

            if (cbChains.SelectedIndex < 0) return;
            // With no current chain yet, the chain selected in the combo is adopted as current.
            if (MyUtils.currentPrinter.CurrentChain == null)
            {
                MyUtils.currentPrinter.CurrentChain = (eDocChain)cbChains.SelectedItem;
            }

            // Rebuilds the current chain's plugin list from the grid rows, top to bottom, using
            // each row's Tag.
            MyUtils.currentPrinter.CurrentChain.RemovePlugins();
            for (int j = 0; j < dgvChainPlugins.Rows.Count; j++)
            {
                eDocPlugin plugin = (eDocPlugin)dgvChainPlugins.Rows[j].Tag;
                MyUtils.currentPrinter.CurrentChain.AddPlugin(plugin);
            }

            // The combo items decide which chains the printer keeps, in combo order. A chain
            // removed from the combo is therefore gone from Chains after this call.
            MyUtils.currentPrinter.RemoveChains();
            for (int j = 0; j < cbChains.Items.Count; j++)
            {
                eDocChain chain = (eDocChain)cbChains.Items[j];
                MyUtils.currentPrinter.Chains.Add(chain);
            }
        }

        private void SaveValues()
        {
            // Writes into whichever chain is current at call time. The chain-selection handler
            // relies on this by calling it before it switches CurrentChain.
            if (MyUtils.currentPrinter != null)
            {
                if (MyUtils.currentPrinter.CurrentChain != null)
                {
                    MyUtils.currentPrinter.CurrentChain.ArchiveFolder = tbOutputPath.Text;

                    // If no radio button is checked, the else branch below stores keep.
                    if (rbActionDelete.Checked)
                    {
                        MyUtils.currentPrinter.CurrentChain.ActionFile = ProccessedFileAction.delete;
                    }
                    else if (rbActionKeep.Checked)
                    {
                        MyUtils.currentPrinter.CurrentChain.ActionFile = ProccessedFileAction.keep;
                    }
                    else if (rbActionMove.Checked)
                    {
                        MyUtils.currentPrinter.CurrentChain.ActionFile = ProccessedFileAction.move;
                    }
                    else
                    {
                        MyUtils.currentPrinter.CurrentChain.ActionFile = ProccessedFileAction.keep;
                    }
                    MyUtils.currentPrinter.CurrentChain.ProcessingFolder = tbIntermediateFolder.Text;
                    MyUtils.currentPrinter.CurrentChain.AskFolder = cbAskFolder.Checked;

                    // Clear then re-add keeps the chain's order equal to the grid's order. Rows A,
                    // B, C become plugins A, B, C.
                    MyUtils.currentPrinter.CurrentChain.Plugins.Clear();
                    for (int i = 0; i < dgvChainPlugins.RowCount; i++)
                    {
                        eDocPlugin plugin = (eDocPlugin)dgvChainPlugins.Rows[i].Tag;
                        MyUtils.currentPrinter.CurrentChain.AddPlugin(plugin);
                    }
                }
            }

            if (MyUtils.currentPrinter != null)
                MyUtils.currentPrinter.AskChain = cbAskChain.Checked;
            if (MyUtils.queueForm != null)
            {
                // The queue window title follows the stored printer name.
                MyUtils.queueForm.SetTitle(MyUtils.configParams.currentPrinterReg);
            }
            // Runs last, so the chain list is rebuilt only after the current chain holds the
            // edited values.
            SaveChains();
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            // Order matters: the controls go into the model first, then the registry is saved,
            // then the current printer writes its chain and its values. Other printers are written
            // only by SaveDirty.
            SaveValues();
            MyUtils.configParams.SaveReg();
            // Relies on MyUtils.currentPrinter being set, which Load does whenever at least one
            // printer exists.
            MyUtils.currentPrinter.WriteCurrentChain();
            MyUtils.currentPrinter.WriteValues();
            // Setting DialogResult before Close lets a ShowDialog caller see OK. FormClosing then
            // restores the drop zone.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void SaveDirty()
        {
            // Skips while controls are being filled, when nothing changed, or when no printer is
            // selected.
            if (fromLoad) return;
            if (!isDirty) return;
            if (cbEDocPrinters.SelectedIndex < 0) return;

            // The printer handler calls this after the combo selection has moved but while
            // MyUtils.currentPrinter still points to the previous printer. The pending edits
            // therefore land in the printer they were made for.
            SaveValues();
            MyUtils.configParams.SaveReg();

            // Every listed printer writes its values, not only the current one.
            foreach (eDocPrinter printer in cbEDocPrinters.Items)
            {
                printer.WriteValues();
            }
            isDirty = false;
            isDirty = false;
        }
        private void cbEDocPrinters_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Must come first, before currentPrinter is switched at the assignment below.
            SaveDirty();
            ClearChains();
            // Only the available-plugins grid is cleared here. The chain grid is refilled by the
            // chain-selection handler.
            ClearPlugins();

            if (cbEDocPrinters.SelectedIndex >= 0)
            {
                eDocPrinter p = (eDocPrinter)cbEDocPrinters.Items[cbEDocPrinters.SelectedIndex];
                foreach (eDocChain ch in p.Chains)
                {
                    cbChains.Items.Add(ch);
                }
                foreach (eDocPlugin plugin in p.AvailablePlugins)
                {
                    AddPlugin(dgvAvailablePlugins, plugin);
                }
                // Switched only after both lists hold the new printer's data.
                MyUtils.currentPrinter = p;
                MyUtils.configParams.currentPrinterReg = MyUtils.currentPrinter.Name;
                // A printer with chains but no current chain gets its first chain as current.
                if (p.CurrentChain == null)
                {
                    if (p.Chains != null)
                    {
                        if (p.Chains.Count > 0)
                        {
                            p.CurrentChain = p.Chains[0];
                        }
                    }
                }
                if (p.CurrentChain != null)
                {
                    // Selecting the item raises cbChains_SelectedIndexChanged, which loads the
                    // chain into the controls.
                    cbChains.SelectedItem = p.CurrentChain;
                }
            }
            // The fills above raised change handlers, so the dirty flag is reset here.
            isDirty = false;
        }
        private void bCancel_Click(object sender, EventArgs e)
        {
            // Writes no configuration itself. Edits that the edit buttons or chain switches have
            // already copied into the in-memory printer and chain objects stay there.
            this.DialogResult = DialogResult.Cancel;
            MyUtils.SaveRegCoords("Settings", this.Left, this.Top);
            MyUtils.configDisplayed = false;
            MyUtils.SetDropZoneVisible(true);
            this.Close();
        }

        private void bOutputPath_Click(object sender, EventArgs e)
        {
            // The browser starts at the current text only when it names an existing folder.
            // Otherwise it opens at its default location.
            using (FolderBrowserDialog d = new FolderBrowserDialog())
            {
                d.ShowNewFolderButton = true;
                if (tbOutputPath.Text.Trim().Length != 0)
                {
                    if (System.IO.Directory.Exists(tbOutputPath.Text))
                    {
                        d.SelectedPath = tbOutputPath.Text;
                    }
                }
                if (d.ShowDialog() == DialogResult.OK)
                {
                    tbOutputPath.Text = d.SelectedPath;
                }
            }
            // Set even when the dialog is cancelled.
            isDirty = true;
        }
        /// <summary>
        /// Saves pending edits into the chain shown until now, then loads the selected chain into
        /// every control and makes it the printer's current chain. With no selection, the folder
        /// controls are cleared and disabled. The dirty flag is reset at the end, because filling
        /// the controls fires their change handlers.
        /// </summary>
        private void cbChains_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Order matters: SaveValues writes to MyUtils.currentPrinter.CurrentChain, which still
            // refers to the previous chain until it is reassigned below.
            if (isDirty && !fromLoad) SaveValues();
            tbName.Text = "";
            tbDescription.Text = "";
            // Rows are removed one at a time from the top until the grid is empty.
            while (dgvChainPlugins.Rows.Count > 0)
            {
                dgvChainPlugins.Rows.RemoveAt(0);
            }
            if (!(cbChains.SelectedIndex < 0))
            {
                eDocChain chain = cbChains.SelectedItem as eDocChain;
                MyUtils.currentPrinter.CurrentChain = chain;
                tbName.Text = chain.Name;
                tbDescription.Text = chain.Description;

                foreach (eDocPlugin plugin in chain.Plugins)
                {
                    AddPlugin(dgvChainPlugins, plugin);
                }
                tbPrinter.Text = chain.Printer.Name;
                tbChain.Text = chain.Name;

                this.cbAskChain.Checked = MyUtils.currentPrinter.AskChain;
                this.tbOutputPath.Text = chain.ArchiveFolder;
                // Unlike Load, any ActionFile other than move or delete shows as keep here.
                if (chain.ActionFile == ProccessedFileAction.move) this.rbActionMove.Checked = true; else
                    if (chain.ActionFile == ProccessedFileAction.delete) this.rbActionDelete.Checked = true; else
                         this.rbActionKeep.Checked = true;

                this.tbIntermediateFolder.Text = chain.ProcessingFolder;
                this.cbAskFolder.Checked = chain.AskFolder;
                this.tbPrinter.Text = chain.Printer.Name;

                // These controls are enabled again because an earlier empty selection, or deleting
                // the last chain, disabled them.
                this.cbAskFolder.Enabled = true;
                this.tbIntermediateFolder.Enabled = true;
                this.btIntermediateFolder.Enabled = true;
                this.cbAskChain.Enabled = true;
                this.gbAction.Enabled = true;
                this.tbOutputPath.Enabled = true;
                this.bOutputPath.Enabled = true;
            }
            else
            {
                // With no chain selected, the folder tab is blanked and its inputs are disabled.
                this.tbPrinter.Text = "";
                this.tbChain.Text = "";
                this.tbIntermediateFolder.Text = "";
                this.tbIntermediateFolder.Enabled = false;
                this.btIntermediateFolder.Enabled = false;
                this.cbAskFolder.Checked = false;
                this.cbAskChain.Enabled = false;
                this.gbAction.Enabled = false;
                this.tbOutputPath.Enabled = false;
                this.tbOutputPath.Text = "";
                this.bOutputPath.Text = "";
                this.bOutputPath.Enabled = false;
            }
            isDirty = false;
        }

        private bool IsChainName(string name)
        {
            // Every % in the name is removed before comparing. For example, "Chain%" is tested as
            // "Chain".
            string testName = name.Replace("%", "");
            bool exists = false;
            for (int i = 0; i < cbChains.Items.Count; i++)
            {
                // Compares against each item's ToString, ignoring case, and stops at the first
                // match.
                if (cbChains.Items[i].ToString().ToLower() == testName.ToLower())
                {
                    exists = true;
                    break;
               }
            }
            return exists;
        }
        /// <summary>
        /// Takes a template in which % marks where a number may go. If the template without % is
        /// free, that name is returned. Otherwise % is replaced by "(1)", "(2)" and so on until a
        /// free name is found. Example: template "Chain%" with "Chain" and "Chain(1)" listed
        /// returns "Chain(2)".
        /// </summary>
        private string GetChainName(string name)
        {
            string testName = name.Replace("%", "");
            bool exists = IsChainName(name);

            if (exists)
            {
                int i = 1;
                // Successive attempts differ only where the template holds a %.
                do
                {
                    string s = "(" + i.ToString() + ")";
                    testName = name.Replace("%", s);
                    exists = IsChainName(testName);
                    if (!exists) break;
                    i++;
                }
                while (true);
            }
            return testName;
        }
        private void ShowPlugins()
        {
            if (!(cbChains.SelectedIndex < 0))
            {
                // Callers set tbName.Text just before this call, which enables rename through
                // tbName_TextChanged. Disabling it here leaves rename off until the user edits the
                // name.
                bRenameChain.Enabled = false;
                while (dgvChainPlugins.Rows.Count > 0)
                {
                    dgvChainPlugins.Rows.RemoveAt(0);
                }
                eDocChain chain = (eDocChain)cbChains.SelectedItem;
                foreach (eDocPlugin plugin in chain.Plugins)
                {
                    AddPlugin(dgvChainPlugins, plugin);
                }
            }
        }
        /// <summary>
        /// Copy and Delete need a selected chain. Add is switched on only when a chain is selected
        /// and an available-plugin row is selected. This method never switches Add off.
        /// </summary>
        private void EnableChainButtons()
        {
            bool b = false;
            if (cbChains.Items.Count > 0)
            {
                if (!(cbChains.SelectedIndex < 0))
                {
                    b = true;
                }
            }
            bChainCopy.Enabled = b;
            bChainDelete.Enabled = b;

            if (b)
            {
                if (dgvAvailablePlugins.SelectedRows.Count > 0)
                {
                    bPluginAdd.Enabled = true;
                }
            }
        }
        private void bChainNew_Click(object sender, EventArgs e)
        {
            eDocChain chain = new eDocChain();
            // The default name is a resource template, made unique by GetChainName.
            chain.Name = GetChainName(eDocDropZone.Properties.Resources.ChainNameDefault);
            chain.Description = "";
            chain.DelProc = false;
            // With Chain1 to Chain3 listed, the new one gets "Chain4".
            chain.ID = MyUtils.GetFreeChainID(cbChains.Items);
            int index = cbChains.Items.Add(chain);
            // Selecting the new item raises the chain handler. That handler first saves any dirty
            // edits into the previous chain, then loads the empty new chain.
            cbChains.SelectedIndex = index;
            tbName.Text = chain.Name;
            tbDescription.Text = "";

            ShowPlugins();
            EnableChainButtons();
            // Reset because the handler and the text assignments above set it.
            isDirty = false;

            MyUtils.currentPrinter.CurrentChain = chain;
            // Writes the new current chain straight away instead of waiting for OK.
            MyUtils.currentPrinter.WriteCurrentChain();
            // Set again so that the next save copies the form into the new chain.
            isDirty = true;
            EnableChainButtons();
        }
        private int SelectedIndex(DataGridView dgv)
        {
            // Returns the index of the first selected row, or -1 when none is selected. The grids
            // are set to single select, so there is at most one.
            List<DataGridViewRow> selRows = new List<DataGridViewRow>();
            foreach (DataGridViewRow dr in dgv.SelectedRows)
            {
                selRows.Add(dr);
            }
            if (selRows.Count == 0) return -1; else return selRows[0].Index;
        }
        private void ClearChains()
        {
            // Items are removed from the front until the combo is empty.
            while (cbChains.Items.Count > 0)
            {
                cbChains.Items.RemoveAt(0);
            }
        }
        private void ClearPlugins()
        {
            // Only the available-plugins grid is emptied here.
            while (dgvAvailablePlugins.Rows.Count > 0)
            {
                dgvAvailablePlugins.Rows.RemoveAt(0);
            }
        }
        private void bAddPlugin_Click(object sender, EventArgs e)
        {
            int selectedIndex = SelectedIndex(dgvAvailablePlugins);
            if (selectedIndex >= 0)
            {
                // The row's Tag is the plugin object itself, so the chain grid gets that same
                // object.
                eDocPlugin plugin = (eDocPlugin)dgvAvailablePlugins.Rows[selectedIndex].Tag;
                AddPlugin(dgvChainPlugins, plugin);
                // Running the available-grid branch again disables Add, because PluginRow now
                // finds the plugin in the chain grid.
                EnableButtons(dgvAvailablePlugins);
                dgvChainPlugins.Focus();
            }
            // Marks the form dirty and saves into the current chain even when no row was selected.
            isDirty = true;
            SaveValues();
        }

        private int AddPlugin(DataGridView dgv, eDocPlugin plugin)
        {
            int newRowIndex = dgv.Rows.Add();
            DataGridViewRow dr = dgv.Rows[newRowIndex];
            // Other code reads the plugin back only from Tag. Column 0 holds the name and column 1
            // the description.
            dr.Tag = plugin;
            dr.Cells[0].Value = plugin.Name;
            dr.Cells[1].Value = plugin.Description;

            return dr.Index;
        }
        /// <summary>
        /// Returns the first chain-grid row whose plugin name matches, ignoring case, or -1 if none
        /// does. It matches by name, not by object.
        /// </summary>
        private int PluginRow(string plugin)
        {
            int res = -1;
            foreach (DataGridViewRow dr in dgvChainPlugins.Rows)
            {
                eDocPlugin ep = (eDocPlugin)dr.Tag;
                if (ep.Name.ToLower() == plugin.ToLower())
                {
                    res = dr.Index;
                    break;
                }
            }
            return res;
        }
        /// <summary>
        /// Finds the other grid from the source grid's Name string. From the available grid, it
        /// selects the matching chain row or clears the chain selection. From the chain grid, it
        /// selects the matching available row and clears nothing.
        /// </summary>
        private void SelectPairPlugin(DataGridView dgvSource, eDocPlugin plugin)
        {
            if (plugin == null) return;

            if (dgvSource.Name == "dgvAvailablePlugins")
            {
                foreach (DataGridViewRow dr in dgvChainPlugins.Rows)
                {
                    eDocPlugin ep = (eDocPlugin)dr.Tag;
                    if (ep.Name.ToLower() == plugin.Name.ToLower())
                    {
                        SelectLine(dgvChainPlugins, dr.Index);
                        return;
                    }
                }
                UnselectAllLines(dgvChainPlugins);
            }

            if (dgvSource.Name == "dgvChainPlugins")
            {
                foreach (DataGridViewRow dr in dgvAvailablePlugins.Rows)
                {
                    eDocPlugin ep = (eDocPlugin)dr.Tag;
                    if (ep.Name.ToLower() == plugin.Name.ToLower())
                    {
                        SelectLine(dgvAvailablePlugins, dr.Index);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Branches on the grid's Name, ignoring case. For the available grid, Configure follows
        /// HasUI and Add is on only if the plugin is not yet in the chain. For the chain grid,
        /// Remove is on and the move buttons follow the row's position.
        /// </summary>
        private void EnableButtons(DataGridView dgv)
        {
            if (executeEnableButtons) return;
            // Set before SelectPairPlugin, whose selection change re-enters through
            // SelectionChanged. It is cleared at both exits.
            executeEnableButtons = true;

            if (dgv.Name.ToLower() == "dgvAvailablePlugins".ToLower())
            {
                int index = SelectedIndex(dgv);
                eDocPlugin plugin = null;
                if (index >= 0)
                {
                    plugin = (eDocPlugin)dgv.Rows[index].Tag;
                }
                if (plugin != null)
                {
                    SelectPairPlugin(dgv, plugin);
                    crtPlugin = plugin;
                    bPluginConfigure.Enabled = plugin.HasUI;
                    int r = PluginRow(plugin.Name);
                    if (r < 0)
                    {
                        bPluginAdd.Enabled = true;
                    }
                    else
                    {
                        bPluginAdd.Enabled = false;
                    }
                }
                // Picking an available plugin always turns off the buttons that act on chain rows.
                bPluginRemove.Enabled = false;
                bPluginMoveDown.Enabled = false;
                bPluginMoveUp.Enabled = false;

                if (index < 0)
                {
                    bPluginAdd.Enabled = false;
                    bPluginConfigure.Enabled = false;
                    executeEnableButtons = false;
                    return;
                }
            }
            else
            {
                // This branch is also used for any grid other than the available one.
                bPluginAdd.Enabled = false;
                bPluginRemove.Enabled = true;
                int index = SelectedIndex(dgvChainPlugins);
                if (index >= 0)
                {
                    bPluginRemove.Enabled = true;
                    eDocPlugin plugin = (eDocPlugin)dgvChainPlugins.Rows[index].Tag;
                    SelectPairPlugin(dgv, plugin);
                    // With 3 rows: index 2 turns down off and up on, index 0 turns down on and up
                    // off, and index 1 turns both on.
                    if (index < dgv.Rows.Count - 1)
                    {
                        bPluginMoveDown.Enabled = true;
                    }
                    else
                    {
                        bPluginMoveDown.Enabled = false;
                    }
                    if (index > 0)
                    {
                        bPluginMoveUp.Enabled = true;
                    }
                    else
                    {
                        bPluginMoveUp.Enabled = false;
                    }
                    if (plugin != null)
                    {
                        bPluginConfigure.Enabled = plugin.HasUI;
                        crtPlugin = plugin;
                    }
                }
            }
            executeEnableButtons = false;
        }
        /// <summary>
        /// Rewrites the plugin list of the chain selected in the combo from the grid rows. The
        /// chain handler makes that same chain current, so SaveValues and this method usually write
        /// to the same object.
        /// </summary>
        private void SavePlugins()
        {
            if (!(cbChains.SelectedIndex < 0))
            {
                eDocChain chain = (eDocChain)cbChains.SelectedItem;

                while (chain.Plugins.Count > 0)
                {
                    chain.Plugins.RemoveAt(0);
                }

                foreach (DataGridViewRow dr in dgvChainPlugins.Rows)
                {
                    eDocPlugin plugin = (eDocPlugin)dr.Tag;
                    chain.AddPlugin(plugin);
                }
            }
        }

        private void bRemovePlugin_Click(object sender, EventArgs e)
        {
            int selectedIndex = SelectedIndex(dgvChainPlugins);
            if (selectedIndex >= 0)
            {
                // Removing the row changes the selection, which raises SelectionChanged and
                // refreshes the buttons.
                dgvChainPlugins.Rows.RemoveAt(selectedIndex);
                SavePlugins();
            }
            isDirty = true;
        }

        private void bMoveUpPlugin_Click(object sender, EventArgs e)
        {
            int index = SelectedIndex(dgvChainPlugins);
            // Returns when nothing is selected (-1) or when the first row is selected (0).
            if (index <= 0) return;

            // The plugin is read before the row is removed. The loop rebuilds the row from it one
            // position higher.
            eDocPlugin plugin = (eDocPlugin)dgvChainPlugins.Rows[index].Tag;

            foreach (DataGridViewRow dr in dgvChainPlugins.SelectedRows)
            {
                int insertRow = dr.Index; //row to be inserted
                int delRow = dr.Index; //row to be deleted
                if ((insertRow - 1) < 0) continue;
                insertRow = insertRow - 1;
                // Example: rows A, B, C with B at index 1. Removing gives A, C. Inserting at 0
                // gives a blank row, A, C. Filling gives B, A, C. Setting CurrentCell selects the
                // moved row, because the grid selects full rows.
                dgvChainPlugins.Rows.RemoveAt(delRow);
                dgvChainPlugins.Rows.Insert(insertRow, 1);
                dgvChainPlugins.Rows[insertRow].Tag = plugin;
                // The removed row object still holds its cell values, so they can be copied after
                // RemoveAt.
                dgvChainPlugins.Rows[insertRow].Cells[0].Value = dr.Cells[0].Value;
                dgvChainPlugins.Rows[insertRow].Cells[1].Value = dr.Cells[1].Value;
                dgvChainPlugins.CurrentCell = dgvChainPlugins.Rows[insertRow].Cells[0];
            }
            // The chain's plugin list then follows the new grid order.
            SavePlugins();
            EnableButtons(dgvChainPlugins);
            isDirty = true;
        }

        private void bMoveDownPlugin_Click(object sender, EventArgs e)
        {
            int index = SelectedIndex(dgvChainPlugins);
            if (index < 0) return;
            eDocPlugin plugin = (eDocPlugin)dgvChainPlugins.Rows[index].Tag;
            // Continues only when exactly one row is selected.
            if (dgvChainPlugins.SelectedRows.Count != 1) return;

            foreach (DataGridViewRow dr in dgvChainPlugins.SelectedRows)
            {
                int insertRow = dr.Index; //row to be inserted
                int delRow = dr.Index; //row to be deleted
                if ((insertRow + 1) >= dgvChainPlugins.Rows.Count) continue;
                insertRow = insertRow + 1;
                // Example: rows A, B, C with B at index 1. Removing gives A, C. Inserting at 2
                // gives A, C, blank. Filling gives A, C, B. The last row is skipped by the
                // continue above.
                dgvChainPlugins.Rows.RemoveAt(delRow);
                dgvChainPlugins.Rows.Insert(insertRow, 1);
                dgvChainPlugins.Rows[insertRow].Tag = plugin;
                dgvChainPlugins.Rows[insertRow].Cells[0].Value = dr.Cells[0].Value;
                dgvChainPlugins.Rows[insertRow].Cells[1].Value = dr.Cells[1].Value;
                dgvChainPlugins.CurrentCell = dgvChainPlugins.Rows[insertRow].Cells[0];
            }
            SavePlugins();
            EnableButtons(dgvChainPlugins);
            isDirty = true;
        }
        /// <summary>
        /// Escapes each double quote with a backslash, then doubles any trailing backslashes, so
        /// the closing quote that the caller appends still ends the argument under Windows
        /// command-line parsing. Example: a"b\ becomes a\"b\\, because one trailing backslash is
        /// counted and one more is added. Null gives an empty string.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            if (value == null) return "";
            string escaped = value.Replace("\"", "\\\"");
            int trailing = escaped.Length - escaped.TrimEnd('\\').Length;
            return escaped + new string('\\', trailing);
        }
        private void ConfigPlugin(eDocPlugin plugin)
        {
            if (plugin == null) return;
            // Plugins without a UI are ignored, and so is any type other than exe.
            if (!plugin.HasUI) return;

            // This needs a printer to be selected. With no chain selected, the chain is passed
            // empty.
            String strPrinter = cbEDocPrinters.SelectedItem.ToString();

            if (plugin.PluginType == pluginType.exe)
            {
                ProcessStartInfo procStartIOPluginConfig = new ProcessStartInfo();
                procStartIOPluginConfig.FileName = plugin.PluginPath;
                String procArgsConfig = "/Config";
                // The dialog's window handle is passed, together with the language ID, the plugin
                // name, the chain and the printer, each quoted through QuoteArgument.
                procArgsConfig += " /PARENTHWND=" + this.Handle.ToString();
                procArgsConfig += " /LANG=" + MyUtils.configParams.GetLanguageID();
                procArgsConfig += " /NAME=\"" + QuoteArgument(plugin.Name) + "\"";
                procArgsConfig += " /CHAIN=\"" + QuoteArgument(Convert.ToString(cbChains.SelectedItem)) + "\"";
                procArgsConfig += " /PRINTER=\"" + QuoteArgument(strPrinter) + "\"";
                procStartIOPluginConfig.Arguments = procArgsConfig;

                try
                {
                    // The using block disposes the Process handle at once. The form does not wait
                    // for the configuration program to finish.
                    using (Process.Start(procStartIOPluginConfig)) { }
                }
                catch (Exception exception)
                {
                    // A failed start, such as a missing plugin executable, is shown in a message
                    // box instead of being thrown.
                    MessageBox.Show(exception.Message, eDocDropZone.Properties.Resources.pluginTitle);
                }
            }
        }
        private void bConfigurePlugin_Click(object sender, EventArgs e)
        {
            // Uses the last plugin picked in either grid, even if its row is no longer selected.
            ConfigPlugin(crtPlugin);
        }

        private void dgvChainPlugins_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void bChainCopy_Click(object sender, EventArgs e)
        {
            // With no chain selected, this only refreshes the button states.
            if (cbChains.SelectedIndex < 0)
            {
                EnableChainButtons();
                return;
            }
            eDocChain oldChain = (eDocChain)cbChains.SelectedItem;
            eDocChain chain = new eDocChain();
            // Trailing spaces are trimmed from the copy template before the old name is appended,
            // and the result is made unique by GetChainName.
            chain.Name = GetChainName(eDocDropZone.Properties.Resources.ChainNameCopy.TrimEnd(' ') + oldChain.Name);
            chain.Description = oldChain.Description;
            chain.DelProc = oldChain.DelProc;

            // The new chain gets the old chain's plugin entries. Here only Name, Description,
            // DelProc, the plugins and ID are set. Folders and file action are not copied.
            foreach (eDocPlugin plugin in oldChain.Plugins)
            {
                chain.Plugins.Add(plugin);
            }
            chain.ID = MyUtils.GetFreeChainID(cbChains.Items);
            int index = cbChains.Items.Add(chain);
            // Raises the chain handler, which saves pending edits into the previous chain and then
            // loads the copy.
            cbChains.SelectedIndex = index;
            tbName.Text = chain.Name;
            isDirty = false;

            ShowPlugins();
            EnableChainButtons();

            MyUtils.currentPrinter.CurrentChain = chain;
            // Written immediately, as in bChainNew_Click.
            MyUtils.currentPrinter.WriteCurrentChain();
            isDirty = true;
            EnableChainButtons();
        }

        private void bChainDelete_Click(object sender, EventArgs e)
        {
            int index = cbChains.SelectedIndex;
            if (!(index < 0))
            {
                if (!(cbChains.Items.Count < 1))
                {
                    cbChains.Items.RemoveAt(index);
                }
                // After removal the same index is kept, so the next chain moves into it. If the
                // removed chain was the last one, the previous index is used. With A, B, C:
                // deleting C selects B, and deleting B selects C.
                if (index < cbChains.Items.Count)
                {
                    cbChains.SelectedIndex = index;
                }
                else if ((index > 0) && ((index - 1) < cbChains.Items.Count))
                {
                    cbChains.SelectedIndex = index - 1;
                }
                this.bRenameChain.Enabled = false;
            }
            // Removing the last chain blanks and disables the chain controls. The printer's Chains
            // list and CurrentChain are emptied at once instead of waiting for SaveChains.
            if (cbChains.Items.Count == 0)
            {
                tbName.Text = "";
                tbDescription.Text = "";
                tbPrinter.Text = "";
                tbChain.Text = "";
                tbIntermediateFolder.Text = "";
                this.tbIntermediateFolder.Enabled = false;
                this.cbAskFolder.Enabled = false;
                this.btIntermediateFolder.Enabled = false;
                this.cbAskFolder.Checked = false;
                this.cbAskChain.Enabled = false;
                this.gbAction.Enabled = false;
                this.tbOutputPath.Enabled = false;
                this.tbOutputPath.Text = "";
                this.bOutputPath.Text = "";
                this.bOutputPath.Enabled = false;

                while (dgvChainPlugins.Rows.Count > 0)
                {
                    dgvChainPlugins.Rows.RemoveAt(0);
                }
                MyUtils.currentPrinter.Chains.Clear();
                MyUtils.currentPrinter.CurrentChain = null;
            }
            if (MyUtils.currentPrinter != null)
            {
                // Set after every click, even when no chain was selected.
                MyUtils.currentPrinter.HasDeletedChains = true;
            }
            isDirty = true;
            EnableChainButtons();
        }

        private void bRenameChain_Click(object sender, EventArgs e)
        {
            int index = cbChains.SelectedIndex;
            if (!(index < 0))
            {
                string newName = tbName.Text.Trim();
                bRenameChain.Enabled = false;

                eDocChain chain = (eDocChain)cbChains.SelectedItem;
                // An empty name is refused, and the text box goes back to the current name.
                if (newName.Length == 0)
                {
                    System.Windows.Forms.MessageBox.Show(eDocDropZone.Properties.Resources.ChainErrEmpty);
                    this.tbName.Text = chain.Name;
                    return;
                }
                else
                {
                    int i = 0;
                    while (i < cbChains.Items.Count)
                    {
                        // The chain's own entry is skipped, so changing only the case of its name,
                        // such as "main" to "Main", is allowed. A match with any other chain,
                        // ignoring case, is refused.
                        if (i == index) { } else
                        {
                            eDocChain ch = (eDocChain)cbChains.Items[i];
                            if (newName.ToLower() == ch.Name.ToLower())
                            {
                                System.Windows.Forms.MessageBox.Show(eDocDropZone.Properties.Resources.ChainErrExists);
                                this.tbName.Text = chain.Name; return;
                            }
                        }
                        i++;
                    }
                }
                chain.Name = newName;
                // The item is removed and added again so the combo reads its new ToString. It ends
                // up last in the list, and selecting it raises the chain handler.
                cbChains.Items.RemoveAt(index);
                index = cbChains.Items.Add(chain);
                cbChains.SelectedIndex = index;
            }
            isDirty = true;
            EnableChainButtons();
        }

        private void tbName_TextChanged(object sender, EventArgs e)
        {
            // Fires for code-driven changes as well. ShowPlugins and the rename checks switch the
            // button off again.
            bRenameChain.Enabled = true;
        }

        private void SavePrinterChains(string printer)
        {
            if (printer.Trim().Length == 0) return;

        }
        private void FLaunchConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs after both OK and Cancel, so the position is saved and the drop zone is shown
            // again however the dialog closes.
            MyUtils.SaveRegCoords("Settings", this.Left, this.Top);
            MyUtils.configDisplayed = false;
            MyUtils.SetDropZoneVisible(true);
        }

        private void dgvChainPlugins_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // The CellClick event before the double click has already run EnableButtons, so
            // crtPlugin is normally the plugin of the clicked row.
            ConfigPlugin(crtPlugin);
        }

        private void dgvAvailablePlugins_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            ConfigPlugin(crtPlugin);
        }

        private void tbOutputPath_TextChanged(object sender, EventArgs e)
        {
            // Also fires when code fills the text box, which is why filling code resets isDirty
            // afterwards.
            isDirty = true;
        }

        private void tbIntermediateFolder_TextChanged(object sender, EventArgs e)
        {
            isDirty = true;
        }

        private void cbAutostart_CheckedChanged(object sender, EventArgs e)
        {
            isDirty = true;
        }

        private void cbAskOptions_CheckedChanged(object sender, EventArgs e)
        {
            isDirty = true;
        }

        private void rbActionDelete_CheckedChanged(object sender, EventArgs e)
        {
            // Checking one radio button unchecks another, so one click can raise two of these
            // handlers. Both only set the flag.
            isDirty = true;
        }

        private void rbActionMove_CheckedChanged(object sender, EventArgs e)
        {
            isDirty = true;
        }

        private void rbActionKeep_CheckedChanged(object sender, EventArgs e)
        {
            isDirty = true;
        }

        private void cbAskChain_CheckedChanged(object sender, EventArgs e)
        {
            isDirty = true;
        }

        private void dgvAvailablePlugins_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Click and selection change both refresh the buttons. The executeEnableButtons guard
            // prevents nested runs.
            EnableButtons(dgvAvailablePlugins);
        }

        private void dgvChainPlugins_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            EnableButtons(dgvChainPlugins);
        }

        private void dgvAvailablePlugins_SelectionChanged(object sender, EventArgs e)
        {
            EnableButtons(dgvAvailablePlugins);
        }

        private void dgvChainPlugins_SelectionChanged(object sender, EventArgs e)
        {
            EnableButtons(dgvChainPlugins);
        }

        private void btIntermediateFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog d = new FolderBrowserDialog())
            {
                d.ShowNewFolderButton = true;
                string folder = "";
                // The browser starts at the current folder only when it exists. Otherwise
                // SelectedPath is set to an empty string.
                if (tbIntermediateFolder.Text.Trim().Length != 0)
                {
                    if (System.IO.Directory.Exists(tbIntermediateFolder.Text))
                    {
                        folder = tbIntermediateFolder.Text;
                    }
                }
                d.SelectedPath = folder;
                if (d.ShowDialog() == DialogResult.OK)
                {
                    tbIntermediateFolder.Text = d.SelectedPath;
                }
            }
            // Set even when the dialog is cancelled.
            isDirty = true;
        }

        public void DisplayForm()
        {
            // Shows the form modelessly and keeps it in front for one timer tick, as Load does.
            Show();
            TopMost = true;
            displayTimer.Start();
        }

        private void cbAskFolder_CheckedChanged(object sender, EventArgs e)
        {
            isDirty = true;
        }

        private void cbLang_SelectedIndexChanged(object sender, EventArgs e)
        {
            isDirty = true;
        }

        private void LoadPrinters()
        {
            // Same printer selection as Load. Clearing the items first resets SelectedIndex to -1,
            // so the later assignment always raises the printer handler, which refills chains and
            // plugins.
            fromLoad = true;
            cbEDocPrinters.Items.Clear();
            int selectedPrinterIndex = -1;

            if (MyUtils.eDocPrinters != null)
            {
                foreach (eDocPrinter printer in MyUtils.eDocPrinters)
                {
                    int index = cbEDocPrinters.Items.Add(printer);
                    if (MyUtils.configParams.currentPrinterReg.Length != 0)
                    {
                        // Case-insensitive match against the stored printer name. The last match
                        // wins.
                        if (printer.Name.ToLower() == MyUtils.configParams.currentPrinterReg.ToLower())
                        {
                            selectedPrinterIndex = index;
                            MyUtils.currentPrinter = printer;
                        }
                    }
                }
            }
            if (selectedPrinterIndex < 0)
            {
                if (cbEDocPrinters.Items.Count > 0)
                {
                    eDocPrinter ePrinter = (eDocPrinter)cbEDocPrinters.Items[0];
                    selectedPrinterIndex = 0;
                    MyUtils.currentPrinter = ePrinter;
                    MyUtils.configParams.currentPrinterReg = MyUtils.currentPrinter.Name;
                }
            }
            if (selectedPrinterIndex > -1)
            {
                cbEDocPrinters.SelectedIndex = selectedPrinterIndex;
            }
            fromLoad = false;
        }

        /// <summary>
        /// Clears the cached plugin list, reads the printer information again, and reloads the
        /// printer list. An exception is shown, and the cursor and fromLoad are restored in every
        /// case.
        /// </summary>
        private void btnRefreshPlugins_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The cached plugin list is cleared before printer information is read again with
                // the flags shown.
                MyUtils.availablePlugins.Clear();
                MyUtils.ReadEDocPrintersInfo(false, true, true);

                // If no printer is current after the reread, the first one is chosen and its name
                // is stored.
                if (MyUtils.currentPrinter == null)
                {
                    if (MyUtils.eDocPrinters.Count > 0)
                    {
                        MyUtils.currentPrinter = MyUtils.eDocPrinters[0];
                        MyUtils.configParams.currentPrinterReg = MyUtils.currentPrinter.Name;
                    }
                }

                LoadPrinters();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, eDocDropZone.Properties.Resources.pluginTitle);
            }
            finally
            {
                // Restored here as well, because an exception inside LoadPrinters would skip its
                // own reset.
                fromLoad = false;
                this.Cursor = Cursors.Default;
            }
        }
    }
}
