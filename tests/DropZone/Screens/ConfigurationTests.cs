/*
 * Opens the configuration dialog from the drop zone's menu with one ready printer, and the host's
 * Answer callback inspects the dialog when it appears. It checks the dialog's titled tabs, seven
 * key controls, its printer list and that no controls on a page overlap. It then changes three
 * settings and posts a click on OK or Cancel. After the dialog closes, the test reads the settings
 * back from the registry and from a fresh SaveAsSettings, and expects the edits only when OK was
 * clicked.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using eDocDropZone;
using Microsoft.Win32;
using Xunit;

namespace Tests.DropZone
{
    /// <summary>D1: the configuration dialog, opened from the drop zone's Configuration menu item.</summary>
    public class ConfigurationTests
    {
        [Theory]
        [InlineData("bOk", true)]
        [InlineData("bCancel", false)]
        public void ConfigurationShowsEveryTabAndOkSavesWhatCancelLeaves(string button, bool saves)
        {
            using (var host = new DropZoneHost())
            {
                host.AddReadyPrinter("PDF Printer");
                // These stay null until the FConfig answer runs, so the wait condition can test
                // pages to know the dialog was reached.
                string[] pages = null, shown = null, printers = null, overlaps = null;
                host.Answer = f =>
                {
                    var form = f as FConfig;
                    // Any other form the program opens is answered with OK so it cannot hold up
                    // the run.
                    if (form == null) return DialogResult.OK;
                    Func<string, Control> find = name => form.Controls.Find(name, true).Single();
                    var tabs = (TabControl)find("tabConfig");
                    // Only pages with a non-empty caption are kept, so the expected list of six
                    // names leaves out any untitled page.
                    pages = tabs.TabPages.Cast<TabPage>().Where(p => p.Text.Length > 0).Select(p => p.Name).ToArray();
                    shown = new[] { "cbEDocPrinters", "cbChains", "bChainNew", "dgvChainPlugins", "dgvAvailablePlugins", "bPluginAdd", "chkEnablePlugins" }
                        .Where(n => find(n).Visible && find(n).Width > 20).ToArray();
                    printers = ((ComboBox)find("cbEDocPrinters")).Items.Cast<object>().Select(o => o.ToString()).ToArray();
                    // No control of a page hides another.
                    overlaps = (from TabPage p in tabs.TabPages
                                from Control a in p.Controls
                                from Control b in p.Controls
                                where string.CompareOrdinal(a.Name, b.Name) < 0 && a.Bounds.IntersectsWith(b.Bounds)
                                select a.Name + "/" + b.Name).ToArray();
                    // One setting of the Settings tab, two of the printer's Save file tab.
                    ((CheckBox)find("cbAskOptions")).Checked = true;
                    // These values differ from what Cancel must leave, "%DOCNAME%" and
                    // askForAction, so each case of the theory can tell a save from a leave.
                    find("txtFilename").Text = "%DATE% %DOCNAME%";
                    ((ComboBox)find("cmbIfDestExistsAction")).SelectedIndex = (int)saveAsIfDestinatioExistsTypeEx.replaceExistingFile;
                    // Clicked after this answer, so a message box it opens is answered too.
                    form.BeginInvoke((Action)((Button)find(button)).PerformClick);
                    // None leaves the dialog open, so the posted click decides how it closes.
                    return DialogResult.None;
                };
                // The wait condition holds once the answer has run and configDisplayed is false
                // again, that is, after the dialog has closed.
                host.Run(() =>
                {
                    ToolStripMenuItem item = DropZoneHost.MenuItem(DropZoneHost.OpenMenu(), "mnuConfig");
                    // Opened after this step: the dialog's loop must leave the host's timer free.
                    MyUtils.dropZoneForm.BeginInvoke((Action)item.PerformClick);
                    return true;
                }, () => pages != null && !MyUtils.configDisplayed);

                Assert.Equal(new[] { "FConfig: Configuration" }, host.Seen);
                Assert.Equal(new[] { "tabPrinters", "tabPagePrinterSettings", "tabPageAction", "tabPageSaveFile", "tabFolder", "tabSettings" }, pages);
                Assert.Equal(7, shown.Length);
                Assert.Equal(new[] { "PDF Printer" }, printers);
                Assert.Empty(overlaps);
                var stored = new SaveAsSettings();
                stored.ReadInfoReg("PDF Printer");
                // A checked box is stored as 1, and Cancel must leave the value at 0.
                using (RegistryKey key = DropZoneHost.SettingsKey())
                    Assert.Equal(saves ? 1 : 0, key.GetValue("ask-options"));
                Assert.Equal(saves ? "%DATE% %DOCNAME%" : "%DOCNAME%", stored.filename);
                Assert.Equal(saves ? saveAsIfDestinatioExistsTypeEx.replaceExistingFile : saveAsIfDestinatioExistsTypeEx.askForAction, stored.actionIfFileExists);
            }
        }
    }
}
