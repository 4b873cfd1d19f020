/*
 * Checks two windows: the launch options dialog, FLaunchConfig, which a drop opens when
 * ask-options is set, and the file queue window opened from the drop zone menu. Each test reads
 * lists and grids from the form, clicks rows and presses buttons, and uses LayoutFaults to walk
 * the form's control tree for layout problems. It then checks the outcome in the plugin's log, in
 * the registry and in the forms recorded in host.Seen. Find and FirstCells are the shared lookups
 * used by these checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using eDocDropZone;
using Microsoft.Win32;
using Xunit;

namespace Tests.DropZone
{
    public class ScreenTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LaunchOptionsShowTheCurrentPrintersChainsAndPluginsOkGoesOnCancelProcessesNothing(bool ok)
        {
            using (var host = new DropZoneHost())
            {
                // The ready printer gets Stamp in its chain Stamping; Sign is added as a second
                // plugin, and the Archive chain holds both.
                string log = host.AddReadyPrinter("PDF Printer", "Stamp", "Stamping");
                host.AddPlugin("PDF Printer", "Sign");
                host.AddChain("PDF Printer", "Archive", "Sign", "Stamp");
                // With ask-options set, a drop opens FLaunchConfig before any processing.
                using (RegistryKey key = DropZoneHost.SettingsKey()) key.SetValue("ask-options", 1);
                string pdf = Path.Combine(host.Root, "doc.pdf");
                File.WriteAllText(pdf, "%PDF-1.4");
                string[] chains = null, chainPlugins = null, available = null;
                string selected = null;
                var faults = new List<string>();
                host.Answer = f =>
                {
                    if (!(f is FLaunchConfig)) return DialogResult.OK;
                    var combo = (ComboBox)Find(f, "cbChains");
                    chains = combo.Items.Cast<object>().Select(i => i.ToString()).ToArray();
                    selected = combo.Text;
                    chainPlugins = FirstCells(Find(f, "dgvChainPlugins"));
                    // The available plugins are sorted, so the grid's own order is not part of the
                    // check.
                    available = FirstCells(Find(f, "dgvAvailablePlugins")).OrderBy(p => p).ToArray();
                    var tabs = (TabControl)Find(f, "tabConfig");
                    // Each tab is selected in turn so that its controls are checked while that
                    // page is shown.
                    for (int i = 0; i < tabs.TabCount; i++)
                    {
                        tabs.SelectedIndex = i;
                        faults.AddRange(LayoutFaults(f));
                    }
                    ((Button)Find(f, ok ? "bOk" : "bCancel")).PerformClick();
                    return f.DialogResult;
                };
                host.Run(
                    () => { DropZoneHost.Drop(pdf); return true; },
                    () => host.Seen.Any(s => s.StartsWith("FLaunchConfig")));

                Assert.Empty(faults);
                Assert.Equal(new[] { "Stamping", "Archive" }, chains);
                Assert.Equal("Stamping", selected);
                // Only Stamp belongs to the selected Stamping chain, even though Archive holds
                // both Sign and Stamp.
                Assert.Equal(new[] { "Stamp" }, chainPlugins);
                Assert.Equal(new[] { "Sign", "Stamp" }, available);
                // Cancel must stop processing, so there is no log and no status form.
                Assert.Equal(ok, File.Exists(log));
                Assert.Equal(ok, host.Seen.Any(s => s.StartsWith("StatusForm")));
                // Apart from status forms, the launch dialog is the only form that opens.
                Assert.Equal(1, host.Seen.Count(s => !s.StartsWith("StatusForm")));
            }
        }

        [Fact]
        public void LaunchOptionsAMouseClickOnAPluginsRowSetsAddForThatRow()
        {
            using (var host = new DropZoneHost())
            {
                host.AddReadyPrinter();
                host.AddPlugin("PDF Printer", "Mail");
                using (RegistryKey key = DropZoneHost.SettingsKey()) key.SetValue("ask-options", 1);
                string pdf = Path.Combine(host.Root, "doc.pdf");
                File.WriteAllText(pdf, "%PDF-1.4");
                // The flag starts true, so the assert proves the button was actually read as
                // disabled.
                bool addForChained = true;
                string[] chain = null;
                host.Answer = f =>
                {
                    if (!(f is FLaunchConfig)) return DialogResult.OK;
                    // Clicking Mail, then Stamp, which the chain already holds, disables Add. A
                    // second click on Mail re-enables it, so pressing Add appends Mail after
                    // Stamp.
                    f.MouseClickRow("dgvAvailablePlugins", "Mail");
                    f.MouseClickRow("dgvAvailablePlugins", "Stamp");
                    addForChained = f.Get<Button>("bPluginAdd").Enabled;
                    f.MouseClickRow("dgvAvailablePlugins", "Mail");
                    f.Press("bPluginAdd");
                    chain = f.Rows("dgvChainPlugins");
                    // Cancel is returned directly, so the edited chain is neither saved nor run.
                    return DialogResult.Cancel;
                };
                host.Run(
                    () => { DropZoneHost.Drop(pdf); return true; },
                    () => host.Seen.Any(s => s.StartsWith("FLaunchConfig")));

                Assert.False(addForChained);
                Assert.Equal(new[] { "Stamp", "Mail" }, chain);
            }
        }

        [Fact]
        public void LaunchOptionsKeepAChainsEditsWhenAnotherIsChosenAndGiveANewChainAFreeId()
        {
            using (var host = new DropZoneHost())
            {
                string log = host.AddReadyPrinter();
                // The chain Gone is blanked as Chain2 below, which leaves a gap before Archive,
                // stored as Chain3.
                host.AddChain("PDF Printer", "Gone");
                host.AddChain("PDF Printer", "Archive", "Stamp");
                using (RegistryKey key = DropZoneHost.PrinterKey("PDF Printer", "Plugins")) key.SetValue("Chain2", "");
                using (RegistryKey key = DropZoneHost.SettingsKey()) key.SetValue("ask-options", 1);
                string pdf = Path.Combine(host.Root, "doc.pdf"), work = Path.Combine(host.Root, "work");
                File.WriteAllText(pdf, "%PDF-1.4");
                host.Answer = f =>
                {
                    if (!(f is FLaunchConfig)) return DialogResult.OK;
                    var chains = f.Get<ComboBox>("cbChains");
                    // These edits are made while the first chain, Stamping, is selected, and they
                    // must survive switching to another chain.
                    f.Get<TextBox>("tbIntermediateFolder").Text = work;
                    f.Get<RadioButton>("rbActionMove").Checked = true;
                    chains.SelectedIndex = 1;
                    // The new chain is expected in the free slot Chain2, ahead of Archive in
                    // Chain3.
                    f.Press("bChainNew");
                    chains.SelectedIndex = 1;
                    f.Press("bOk");
                    return f.DialogResult;
                };
                // The wait ends once the log exists, that is, after OK has started the plugin run.
                host.Run(() => { DropZoneHost.Drop(pdf); return true; }, () => File.Exists(log));

                // The Stamping chain's own key holds its intermediate folder and its
                // processed-file action.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(MyUtils.regPath + @"\PDF Printer\Stamping"))
                    Assert.Equal(new object[] { work, (int)ProccessedFileAction.move }, new[] { key.GetValue("intermediate-path"), key.GetValue("action-proccessed-file") });
                using (RegistryKey key = DropZoneHost.PrinterKey("PDF Printer", "Plugins"))
                    Assert.Equal(new object[] { "New chain\t\t", "Archive\t\tStamp\t" }, new[] { key.GetValue("Chain2"), key.GetValue("Chain3") });
            }
        }

        [Fact]
        public void LaunchOptionsConfigureAPluginWhenEveryChainIsDeleted()
        {
            using (var host = new DropZoneHost())
            {
                string log = host.AddReadyPrinter();
                // Stamp's ini file gets HasUI=yes before the dialog opens, for the Configure
                // button.
                File.AppendAllText(Path.Combine(host.Root, "PDF Printer", "Plugins", "Stamp.ini"), "HasUI=yes\n");
                using (RegistryKey key = DropZoneHost.SettingsKey()) key.SetValue("ask-options", 1);
                string pdf = Path.Combine(host.Root, "doc.pdf");
                File.WriteAllText(pdf, "%PDF-1.4");
                host.Answer = f =>
                {
                    if (!(f is FLaunchConfig)) return DialogResult.OK;
                    // Every chain is deleted first, so Configure must run with an empty /CHAIN.
                    f.Press("bChainDelete");
                    f.MouseClickRow("dgvAvailablePlugins", "Stamp");
                    f.Press("bPluginConfigure");
                    return DialogResult.Cancel;
                };
                host.Run(() => { DropZoneHost.Drop(pdf); return true; }, () => File.Exists(log));

                // The log holds a single /Config call with a numeric window handle, the plugin
                // name, an empty chain and the printer.
                Assert.Matches("^/Config /PARENTHWND=[0-9]+ /LANG=EN /NAME=Stamp /CHAIN= /PRINTER=PDF Printer$", File.ReadAllText(log).Trim());
            }
        }

        [Fact]
        public void FileQueueListsTheQueuedFilesWithItsToolsStatusAndContextMenu()
        {
            using (var host = new DropZoneHost())
            {
                host.AddReadyPrinter();
                // The queue folder is emptied first, so only the two files written here are
                // listed.
                Directory.CreateDirectory(QueueForm.QueueFolder);
                foreach (string old in Directory.GetFiles(QueueForm.QueueFolder)) File.Delete(old);
                File.WriteAllText(Path.Combine(QueueForm.QueueFolder, "first.pdf"), "%PDF-1.4");
                File.WriteAllText(Path.Combine(QueueForm.QueueFolder, "second.pdf"), "%PDF-1.4");
                string[] rows = null, tools = null, menu = null;
                string status = null;
                bool[] enabled = null;
                var faults = new List<string>();
                host.Answer = f =>
                {
                    if (!(f is QueueForm)) return DialogResult.OK;
                    var grid = (DataGridView)Find(f, "gridFiles");
                    // Rows hold the file names without their extension and are sorted before
                    // comparing.
                    rows = FirstCells(grid).OrderBy(r => r).ToArray();
                    var strip = (ToolStrip)Find(f, "toolStrip");
                    tools = strip.Items.OfType<ToolStripButton>().Select(b => b.Text).ToArray();
                    status = string.Join(" ", ((StatusStrip)Find(f, "statusStrip")).Items.Cast<ToolStripItem>().Select(i => i.Text));
                    menu = grid.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().Select(i => i.Text).ToArray();
                    faults.AddRange(LayoutFaults(f));
                    // With only the first row selected, View and Move down are enabled and Move up
                    // is disabled, in both the toolbar and the context menu.
                    grid.ClearSelection();
                    grid.Rows[0].Selected = true;
                    enabled = new[] { "btnView", "btnMoveDown", "btnMoveUp" }.Select(n => strip.Items[n].Enabled)
                        .Concat(new[] { "mnuView", "mnuMoveDown", "mnuMoveUp" }.Select(n => grid.ContextMenuStrip.Items[n].Enabled)).ToArray();
                    return DialogResult.Cancel;
                };
                host.Run(
                    () =>
                    {
                        // Posted, so that the queue's modal loop runs outside this step.
                        ContextMenuStrip dropZoneMenu = DropZoneHost.OpenMenu();
                        ToolStripItem item = DropZoneHost.MenuItem(dropZoneMenu, "mnuShowFileQueue");
                        dropZoneMenu.Close();
                        MyUtils.dropZoneForm.BeginInvoke((Action)item.PerformClick);
                        return true;
                    },
                    () => host.Seen.Any(s => s.StartsWith("QueueForm")));

                Assert.Empty(faults);
                Assert.Equal(new[] { "first", "second" }, rows);
                // The toolbar has six buttons and the context menu eight items, and none of them
                // may have blank text.
                Assert.Equal(6, tools.Length);
                Assert.Equal(8, menu.Length);
                Assert.All(tools.Concat(menu), t => Assert.False(string.IsNullOrWhiteSpace(t)));
                // The status text starts with the number of queued files, here 2.
                Assert.StartsWith("2 ", status);
                Assert.Equal(new[] { true, true, false, true, true, false }, enabled);
            }
        }

        /// <summary>
        /// Searches the whole tree, and Single demands exactly one match.
        /// </summary>
        private static Control Find(Control form, string name)
        {
            return form.Controls.Find(name, true).Single();
        }

        private static string[] FirstCells(Control grid)
        {
            // The cast to string throws if a first cell holds anything other than a string.
            return ((DataGridView)grid).Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
        }

        /// <summary>
        /// Lists each shown control that leaves its parent, overlaps a shown sibling, or has no room
        /// for its text (plus the box of a check box or radio button and a button's image).
        /// </summary>
        private static IEnumerable<string> LayoutFaults(Control parent)
        {
            // Only visible children are checked, so two overlapping controls are each reported
            // once from both sides.
            List<Control> shown = parent.Controls.Cast<Control>().Where(c => c.Visible).ToList();
            foreach (Control c in shown)
            {
                // A child's Bounds are in its parent's client coordinates, the same space as
                // ClientRectangle.
                if (!parent.ClientRectangle.Contains(c.Bounds)) yield return c.Name + " leaves " + parent.Name;
                foreach (Control other in shown.Where(o => o != c && o.Bounds.IntersectsWith(c.Bounds)))
                    yield return c.Name + " overlaps " + other.Name;
                // Subtracts 18 pixels for a check box or radio button and the width of a button's
                // image. For example, a 100-pixel check box with no image leaves 82 pixels for its
                // text.
                int room = c.Width - (c is CheckBox || c is RadioButton ? 18 : 0) - ((c as ButtonBase)?.Image?.Width ?? 0);
                if ((c is Label || c is ButtonBase) && TextRenderer.MeasureText(c.Text, c.Font).Width > room)
                    yield return c.Name + " cuts its text";
                // Grids and tool strips draw their own items, so their child controls are not
                // walked.
                if (!(c is DataGridView) && !(c is ToolStrip))
                    foreach (string fault in LayoutFaults(c)) yield return fault;
            }
        }
    }
}
