/*
 * Opens the configuration dialog in the running program through ConfigHost.Configure, works its
 * controls as a user would and presses OK. Each test then checks the registry values written and
 * what a second opening of the dialog shows. The host is seeded with printers, chains, plugins and
 * templates before the first step. The drive callbacks copy what they see into local strings,
 * which are asserted only after host.Run returns. Lists are flattened with J, so one comparison
 * covers a whole screen.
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
    /// <summary>
    /// The configuration dialog's jobs (E1-E8): each is done in the dialog opened from the running
    /// program, saved with OK, checked in the registry and read back on the next start.
    /// </summary>
    public class ConfigTests
    {
        private static string J(IEnumerable<string> items)
        {
            // An empty list joins to "", which is what a printer with nothing to show is expected
            // to produce.
            return string.Join(",", items);
        }

        private static void Select(ComboBox combo, string item)
        {
            // Matches on the item's text because the items are objects such as chains. First
            // throws when no item has that text, so a misspelt name fails the test at once.
            combo.SelectedItem = combo.Items.Cast<object>().First(i => i.ToString() == item);
        }

        private static RegistryKey ChainKey(string chain)
        {
            // Each chain's own settings live in a key named after the chain beneath the printer's
            // key. CreateSubKey makes a missing key read as null values instead of a null key.
            return Registry.CurrentUser.CreateSubKey(MyUtils.regPath + @"\PDF Printer\" + chain);
        }

        [Fact]
        public void E1_ChoosingAnotherPrinterMakesItCurrentAndShowsItsChainsPluginsAndSettings()
        {
            using (var host = new DropZoneHost())
            {
                // Office Printer gets everything the dialog can show and Plain Printer gets
                // nothing. The Plugins values and ask-options are given non-default values, so the
                // assertions can tell kept values from defaults.
                host.AddReadyPrinter();
                host.AddPrinter("Office Printer");
                host.AddPlugin("Office Printer", "Mail");
                host.AddChain("Office Printer", "Mailing", "Mail");
                host.AddTemplate("Office Printer", "Letter");
                using (RegistryKey key = DropZoneHost.PrinterKey("Office Printer", "Plugins"))
                {
                    key.SetValue("Ask Chain", 1);
                    key.SetValue("EnablePlugin", 0);
                }
                host.AddPrinter("Plain Printer");
                using (RegistryKey key = DropZoneHost.SettingsKey()) key.SetValue("ask-options", 1);
                string plain = null, shown = null, current = null;
                host.Run(ConfigHost.Configure(host, f =>
                {
                    Select(f.Get<ComboBox>("cbEDocPrinters"), "Plain Printer");
                    // Choosing a printer with no chains must empty both the chain list and the
                    // chain's plugins, so plain is expected to be "".
                    plain = J(f.Items("cbChains").Concat(f.Rows("dgvChainPlugins")));
                    Select(f.Get<ComboBox>("cbEDocPrinters"), "Office Printer");
                    // Order: chains, chain plugins, available plugins, templates, then Ask Chain,
                    // Enable plugins and Ask options. For example, this gives
                    // Mailing,Mail,Mail,Letter,True,False,True.
                    shown = J(new[] { J(f.Items("cbChains")), J(f.Rows("dgvChainPlugins")), J(f.Rows("dgvAvailablePlugins")), J(f.Items("cmbEsfx")),
                        f.Get<CheckBox>("cbAskChain").Checked + "", f.Get<CheckBox>("chkEnablePlugins").Checked + "", f.Get<CheckBox>("cbAskOptions").Checked + "" });
                    f.Press("bOk");
                }));
                // The step's result is true once the program's current printer has a name. The
                // name is kept for the assertion below.
                host.Run(() => (current = MyUtils.currentPrinter.Name) != null);

                Assert.Equal("", plain);
                Assert.Equal("Mailing,Mail,Mail,Letter,True,False,True", shown);
                Assert.Equal("Office Printer", current);
                using (RegistryKey key = DropZoneHost.SettingsKey())
                {
                    Assert.Equal("Office Printer", key.GetValue("current-printer"));
                    Assert.Equal(1, key.GetValue("ask-options"));
                }
                // The values seeded before the dialog opened must come through OK unchanged.
                using (RegistryKey key = DropZoneHost.PrinterKey("Office Printer", "Plugins"))
                {
                    Assert.Equal(1, key.GetValue("Ask Chain"));
                    Assert.Equal(0, key.GetValue("EnablePlugin"));
                }
            }
        }

        [Fact]
        public void E2_ChainsAreMadeCopiedRenamedDeletedAndSavedRenumbered()
        {
            using (var host = new DropZoneHost())
            {
                host.AddReadyPrinter();
                host.AddChain("PDF Printer", "Archive", "Stamp");
                string made = null, copy = null, afterDelete = null, next = null;
                host.Run(ConfigHost.Configure(host, f =>
                {
                    ComboBox chains = f.Get<ComboBox>("cbChains");
                    TextBox name = f.Get<TextBox>("tbName");
                    // Two presses make New chain and then New chain(1). With Stamping at Chain1,
                    // Archive at Chain2 and New chain at Chain3, the second new chain gets Chain4.
                    f.Press("bChainNew");
                    f.Press("bChainNew");
                    made = J(f.Items("cbChains")) + "," + ((eDocChain)chains.SelectedItem).ID;
                    Select(chains, "Stamping");
                    // The copy takes the next free ID, Chain5, and the plugin list of the chain it
                    // was copied from.
                    f.Press("bChainCopy");
                    var copied = (eDocChain)chains.SelectedItem;
                    copy = copied.Name + "," + copied.ID + "," + J(f.Rows("dgvChainPlugins"));
                    // Each name is tried on the copy in turn. An empty name and an existing name
                    // written in another case are each refused with a message box. Copied is
                    // accepted.
                    foreach (string refused in new[] { "", "archive", "Copied" })
                    {
                        name.Text = refused;
                        f.Press("bRenameChain");
                    }
                    Select(chains, "Stamping");
                    f.Press("bChainDelete");
                    // After the selected Stamping is deleted, the selection moves to Archive and
                    // its plugins are shown. The monitor check box is enabled and the output
                    // button reads Browse....
                    afterDelete = chains.Text + "," + J(f.Rows("dgvChainPlugins")) + "," + f.Get<CheckBox>("cbMonitorizeFolder").Enabled + "," + f.Get<Button>("bOutputPath").Text;
                    Select(chains, "New chain(1)");
                    f.Press("bChainDelete");
                    Select(chains, "Copied");
                    f.Get<TextBox>("tbDescription").Text = "copy";
                    f.Press("bOk");
                }));
                host.Run(ConfigHost.Configure(host, f =>
                {
                    next = J(f.Items("cbChains")) + "," + f.Get<ComboBox>("cbChains").Text + "," + f.Get<TextBox>("tbDescription").Text + "," + J(f.Rows("dgvChainPlugins"));
                }));

                Assert.Equal("Stamping,Archive,New chain,New chain(1),Chain4", made);
                Assert.Equal("Copy of Stamping,Chain5,Stamp", copy);
                // Only the two refusals show message boxes, in this order. Each seen entry is cut
                // to the text after " | ".
                Assert.Equal(new[] { DropZoneHost.Text("ChainErrEmpty"), DropZoneHost.Text("ChainErrExists") },
                    host.Seen.Where(s => s.StartsWith("MessageBoxForm")).Select(s => s.Substring(s.IndexOf(" | ") + 3)));
                Assert.Equal("Archive,Stamp,True,Browse...", afterDelete);
                using (RegistryKey key = DropZoneHost.PrinterKey("PDF Printer", "Plugins"))
                {
                    // Saved chains are renumbered without gaps: Archive, New chain and Copied
                    // become Chain1 to Chain3. Each is stored as name, tab, description, tab, then
                    // its plugins, each followed by a tab. Copied was selected at OK, so Chain3 is
                    // current.
                    Assert.Equal(new object[] { 3, "Archive\t\tStamp\t", "New chain\t\t", "Copied\tcopy\tStamp\t", "Chain3", "000", 0, 1 },
                        new[] { "ChainCount", "Chain1", "Chain2", "Chain3", "Current chain", "Delete processed", "Ask Chain", "EnablePlugin" }.Select(v => key.GetValue(v)));
                }
                // The copy has a key of its own under its new name, holding an empty archive path.
                using (RegistryKey key = ChainKey("Copied")) Assert.Equal("", key.GetValue("archive-path"));
                // Reopening shows the saved chains, with Copied selected along with its
                // description and plugin.
                Assert.Equal("Archive,New chain,Copied,Copied,copy,Stamp", next);
            }
        }

        [Fact]
        public void E3_ChainPluginsAreAddedMovedRemovedConfiguredAndSaved()
        {
            using (var host = new DropZoneHost())
            {
                string log = host.AddReadyPrinter();
                // HasUI=yes gives Stamp a configuration the dialog can open. The path
                // AddReadyPrinter returns is expected to receive the command line that Stamp was
                // started with.
                File.AppendAllText(Path.Combine(host.Root, "PDF Printer", "Plugins", "Stamp.ini"), "HasUI=yes\n");
                host.AddPlugin("PDF Printer", "Mail");
                string available = null, next = null;
                host.Run(ConfigHost.Configure(host, f =>
                {
                    // Zip is installed while the dialog is open, so it is listed only after the
                    // refresh.
                    host.AddPlugin("PDF Printer", "Zip");
                    f.Press("btnRefreshPlugins");
                    available = J(f.Rows("dgvAvailablePlugins").OrderBy(p => p));
                    // Worked order: Stamp, then adding Mail and Zip gives Stamp,Mail,Zip. Moving
                    // Zip up gives Stamp,Zip,Mail, moving Stamp down gives Zip,Stamp,Mail, and
                    // removing Mail leaves Zip,Stamp.
                    foreach (string plugin in new[] { "Mail", "Zip" })
                    {
                        f.ClickRow("dgvAvailablePlugins", plugin);
                        f.Press("bPluginAdd");
                    }
                    f.ClickRow("dgvChainPlugins", "Zip");
                    f.Press("bPluginMoveUp");
                    f.ClickRow("dgvChainPlugins", "Stamp");
                    f.Press("bPluginMoveDown");
                    f.ClickRow("dgvChainPlugins", "Mail");
                    f.Press("bPluginRemove");
                    f.ClickRow("dgvChainPlugins", "Stamp");
                    f.Press("bPluginConfigure");
                    f.Get<CheckBox>("chkEnablePlugins").Checked = false;
                    f.Get<CheckBox>("cbAskChain").Checked = true;
                    f.Press("bOk");
                }), () => File.Exists(log));
                host.Run(ConfigHost.Configure(host, f =>
                {
                    next = J(f.Rows("dgvChainPlugins")) + "," + f.Get<CheckBox>("chkEnablePlugins").Checked + "," + f.Get<CheckBox>("cbAskChain").Checked;
                }));

                Assert.Equal("Mail,Stamp,Zip", available);
                // The plugin gets the dialog's window handle, the language, its own name, the
                // current chain and the printer.
                Assert.Matches("^/Config /PARENTHWND=[0-9]+ /LANG=EN /NAME=Stamp /CHAIN=Stamping /PRINTER=PDF Printer$", File.ReadAllText(log).Trim());
                using (RegistryKey key = DropZoneHost.PrinterKey("PDF Printer", "Plugins"))
                {
                    Assert.Equal("Stamping\t\tZip\tStamp\t", key.GetValue("Chain1"));
                    Assert.Equal(0, key.GetValue("EnablePlugin"));
                    Assert.Equal(1, key.GetValue("Ask Chain"));
                }
                Assert.Equal("Zip,Stamp,False,True", next);
            }
        }

        [Fact]
        public void E3_AMouseClickOnAPluginsRowEnablesAddForThatRow()
        {
            using (var host = new DropZoneHost())
            {
                host.AddReadyPrinter();
                host.AddPlugin("PDF Printer", "Mail");
                string added = null;
                host.Run(ConfigHost.Configure(host, f =>
                {
                    // Press throws when a button is disabled, so a successful add shows that the
                    // mouse click on the row enabled it.
                    f.MouseClickRow("dgvAvailablePlugins", "Mail");
                    f.Press("bPluginAdd");
                    added = J(f.Rows("dgvChainPlugins"));
                }));

                Assert.Equal("Stamp,Mail", added);
            }
        }

        [Fact]
        public void E4_AChainsDescriptionAndFoldersAreKeptWhenAnotherChainIsChosenBeforeOk()
        {
            using (var host = new DropZoneHost())
            {
                host.AddReadyPrinter();
                host.AddChain("PDF Printer", "Archive", "Stamp");
                string work = Path.Combine(host.Root, "work");
                host.Run(ConfigHost.Configure(host, f =>
                {
                    // Stamping's description and processing folder are edited, then Archive is
                    // chosen before OK. The edits must still be saved to Stamping.
                    f.Get<TextBox>("tbDescription").Text = "stamps";
                    f.Get<TextBox>("tbProcessingFolder").Text = work;
                    Select(f.Get<ComboBox>("cbChains"), "Archive");
                    f.Press("bOk");
                }));

                using (RegistryKey key = DropZoneHost.PrinterKey("PDF Printer", "Plugins")) Assert.Equal("Stamping\tstamps\tStamp\t", key.GetValue("Chain1"));
                using (RegistryKey key = ChainKey("Stamping")) Assert.Equal(work, key.GetValue("intermediate-path"));
            }
        }

        [Fact]
        public void E4_ChainProcessingSettingsAreSavedAndReadBack()
        {
            using (var host = new DropZoneHost())
            {
                host.AddReadyPrinter();
                string watched = Path.Combine(host.Root, "in"), work = Path.Combine(host.Root, "work");
                string archive = null, next = null;
                Func<FConfig, string> shown = f => J(new[] { "cbMonitorizeFolder", "cbAskFolder", "chkEnableConfirmationAfterProcessing" }.Select(c => f.Get<CheckBox>(c).Checked + "")
                    .Concat(new[] { f.Get<RadioButton>("rbActionMove").Checked + "" })
                    .Concat(new[] { "tbMonitorizedPath", "tbProcessingFolder", "tbArchiveFolder" }.Select(t => f.Get<TextBox>(t).Text)));
                host.Run(ConfigHost.Configure(host, f =>
                {
                    // The chain's default archive folder is typed in. The registry then holds an
                    // empty archive-path for it, while reopening shows the default path again.
                    archive = ((eDocChain)f.Get<ComboBox>("cbChains").SelectedItem).GetDefaultFolder(false);
                    f.Get<CheckBox>("cbMonitorizeFolder").Checked = true;
                    f.Get<TextBox>("tbMonitorizedPath").Text = watched;
                    f.Get<TextBox>("tbProcessingFolder").Text = work;
                    f.Get<TextBox>("tbArchiveFolder").Text = archive;
                    f.Get<RadioButton>("rbActionMove").Checked = true;
                    f.Get<CheckBox>("cbAskFolder").Checked = true;
                    f.Get<CheckBox>("chkEnableConfirmationAfterProcessing").Checked = false;
                    f.Press("bOk");
                }));
                host.Run(ConfigHost.Configure(host, f => next = shown(f)));

                using (RegistryKey key = ChainKey("Stamping"))
                {
                    // The checkboxes are stored as integers. Move as the action for processed
                    // files is stored as 1, and the unchecked confirmation as 0.
                    Assert.Equal(new object[] { 1, watched, work, "", 1, 1, 0 },
                        new[] { "monitor-folder", "monitored-folder-path", "intermediate-path", "archive-path", "action-proccessed-file", "ask-folder", "show-confirmation" }.Select(v => key.GetValue(v)));
                }
                Assert.Equal(J(new[] { "True", "True", "False", "True", watched, work, archive }), next);
            }
        }

        [Fact]
        public void E5_PrinterTemplatesAreDeletedImportedExportedCopiedRenamedAndTheCurrentSaved()
        {
            using (var host = new DropZoneHost())
            {
                host.AddReadyPrinter(template: "Default");
                host.AddTemplate("PDF Printer", "Letter");
                string esf = Path.Combine(host.Root, "PDF Printer", "Esf"), outside = Path.Combine(host.Root, "Letter.esfx"), exported = Path.Combine(host.Root, "out.esfx");
                // A template outside the printer's Esf folder, which is the one imported. out.esfx
                // already exists, so the export has to overwrite it.
                File.WriteAllText(outside, "<eDocPrintPro Printer=\"PDF Printer\"><Action Enabled=\"1\" /></eDocPrintPro>");
                File.WriteAllText(exported, "old");
                var steps = new List<string>();
                string next = null;
                host.Run(ConfigHost.Configure(host, f =>
                {
                    ComboBox templates = f.Get<ComboBox>("cmbEsfx");
                    Select(templates, "Default");
                    f.Press("btnDelete");
                    f.Press("btnImport");
                    steps.Add(templates.Text);
                    f.Press("btnExport");
                    Select(templates, "Letter");
                    f.Press("btnCopy");
                    steps.Add(templates.Text);
                    f.Press("btnRename");
                    steps.Add(templates.Text);
                    f.Press("bOk");
                }, d =>
                {
                    var name = d as Name;
                    if (name == null) return d.GetType().Name == "DialogForm" ? ConfigHost.PickFile(d, d.Text.Contains("Save") ? exported : outside) : DialogResult.Yes;
                    steps.Add(name.Text + ": " + name.NewName);
                    if (name.NewName.Length == 0) name.NewName = "Imported";
                    if (name.Text == DropZoneHost.Text("renameEsfx")) name.NewName = "Memo";
                    return DialogResult.OK;
                }));
                // Reopening lists the templates sorted, then the selected one.
                host.Run(ConfigHost.Configure(host, f => next = J(f.Items("cmbEsfx").OrderBy(t => t)) + "," + f.Get<ComboBox>("cmbEsfx").Text));

                // Each name prompt is followed by the template selected after that action. The
                // import proposes no name, while the copy and the rename both propose Copy of
                // Letter.
                Assert.Equal(new[] { DropZoneHost.Text("importEsfx") + ": ", "Imported", DropZoneHost.Text("copyEsfx") + ": Copy of Letter", "Copy of Letter",
                    DropZoneHost.Text("renameEsfx") + ": Copy of Letter", "Memo" }, steps);
                string[] messages = new[] { "askDeleteEsfx", "esfxImported", "esfxExported" }.Select(DropZoneHost.Text).ToArray();
                // Intersect keeps the order of host.Seen, so the three messages must have been
                // shown in this order.
                Assert.Equal(messages, host.Seen.Select(s => s.Substring(s.IndexOf(" | ") + 3)).Intersect(messages));
                // Default was deleted and Copy of Letter was renamed to Memo, which leaves three
                // files.
                Assert.Equal(new[] { "Imported.esfx", "Letter.esfx", "Memo.esfx" }, Directory.GetFiles(esf).Select(Path.GetFileName).OrderBy(n => n));
                // The export, made while Imported was selected, replaced the old content of
                // out.esfx with the imported template's.
                Assert.Equal(File.ReadAllText(outside), File.ReadAllText(exported));
                using (RegistryKey key = DropZoneHost.PrinterKey("PDF Printer", "Standard")) Assert.Equal("Memo", key.GetValue("Esf"));
                Assert.Equal("Imported,Letter,Memo,Memo", next);
            }
        }

        [Fact]
        public void E6_SaveFileSettingsAreSavedAndReadBack()
        {
            using (var host = new DropZoneHost())
            {
                host.AddReadyPrinter();
                string next = null;
                Func<FConfig, string> shown = f => J(new[] { f.Get<RadioButton>("rdbUseDialog").Checked + "", f.Get<CheckBox>("chkRememberSelectedFolder").Checked + "",
                    f.Get<TextBox>("txtDestinationFolder").Text, f.Get<TextBox>("txtFilename").Text, f.Get<NumericUpDown>("nudCounterStart").Value + "", f.Get<ComboBox>("cmbIfDestExistsAction").SelectedIndex + "" });
                host.Run(ConfigHost.Configure(host, f =>
                {
                    f.Get<RadioButton>("rdbDontUseDialog").Checked = true;
                    f.Get<CheckBox>("chkRememberSelectedFolder").Checked = true;
                    // Each text is emptied first, so it ends up holding only the variables
                    // inserted from the menu, one after another.
                    f.Get<TextBox>("txtDestinationFolder").Text = "";
                    f.Variable("btnSelectVariablesDestinationFolder", "cmsVariablesForDestinationFolder", "%USER_DOCUMENTS%");
                    f.Variable("btnSelectVariablesDestinationFolder", "cmsVariablesForDestinationFolder", "%PRINTER%");
                    f.Get<TextBox>("txtFilename").Text = "";
                    f.Variable("btnSelectVariablesFilename", "cmsVariablesForFilename", "%DOCNAME%");
                    f.Variable("btnSelectVariablesFilename", "cmsVariablesForFilename", "%COUNTER%");
                    f.Get<NumericUpDown>("nudCounterStart").Value = 7;
                    // autoNumber is cast to its index, which the assertion below expects stored as
                    // "1".
                    f.Get<ComboBox>("cmbIfDestExistsAction").SelectedIndex = (int)saveAsIfDestinatioExistsTypeEx.autoNumber;
                    f.Press("bOk");
                }));
                host.Run(ConfigHost.Configure(host, f => next = shown(f)));

                using (RegistryKey key = DropZoneHost.PrinterKey("PDF Printer", "Plugins"))
                {
                    // These settings are stored as strings in the printer's Plugins key, with
                    // booleans stored as True and False.
                    Assert.Equal(new object[] { "False", "True", "%USER_DOCUMENTS%%PRINTER%", "%DOCNAME%%COUNTER%", "7", "1" },
                        new[] { "UseDialog", "RememberSelectedFolder", "DestinationFolder", "Filename", "Counter", "IfFileExistsAction" }.Select(v => key.GetValue(v)));
                }
                Assert.Equal("False,True,%USER_DOCUMENTS%%PRINTER%,%DOCNAME%%COUNTER%,7,1", next);
            }
        }

        [Fact]
        public void E7_OutputActionIsSavedInTheActionPageAndTheProgramsActionType()
        {
            using (var host = new DropZoneHost())
            {
                host.AddReadyPrinter();
                string viewer = Path.Combine(host.Root, "viewer.sh"), next = null;
                File.WriteAllText(viewer, "");
                host.Run(ConfigHost.Configure(host, f =>
                {
                    f.Get<CheckBox>("chkEnableAction").Checked = true;
                    f.Get<ComboBox>("cmbActionType").SelectedIndex = (int)actionTypeEx.actionProcess;
                    // Browse opens a file dialog, and the nested answer types the path of
                    // viewer.sh into it.
                    f.Press("btnBrowseProcess");
                    f.Get<TextBox>("txtCommandline").Text = "";
                    f.Variable("btnSelectVariablesForCommandline", "cmsVariablesForCommandline", "%PATH%");
                    f.Press("bOk");
                }, d => ConfigHost.PickFile(d, viewer)));
                host.Run(ConfigHost.Configure(host, f => next = J(new[] { f.Get<CheckBox>("chkEnableAction").Checked + "",
                    f.Get<ComboBox>("cmbActionType").SelectedIndex + "", f.Get<TextBox>("txtProcess").Text, f.Get<TextBox>("txtCommandline").Text })));

                using (RegistryKey key = DropZoneHost.PrinterKey("PDF Printer", "Action"))
                {
                    // Besides the action page's four values, ActionType is also written and
                    // expected to be 0 for the process type.
                    Assert.Equal(new object[] { 1, 0, viewer, "%PATH%", 0 },
                        new[] { "Enabled", "Type", "Process", "CmdLine", "ActionType" }.Select(v => key.GetValue(v)));
                }
                Assert.Equal("True,0," + viewer + ",%PATH%", next);
            }
        }

        [Fact]
        public void E8_GeneralSettingsAreSavedAndUsedOnTheNextStart()
        {
            using (var host = new DropZoneHost())
            {
                host.AddReadyPrinter();
                string next = null;
                int language = -1;
                host.Run(ConfigHost.Configure(host, f =>
                {
                    // Changing the language makes the program ask a question, answered OK by
                    // default, which must show up in host.Seen.
                    f.Get<ComboBox>("cbLang").SelectedIndex = 1;
                    f.Get<CheckBox>("cbAutostart").Checked = true;
                    f.Get<CheckBox>("cbAskOptions").Checked = true;
                    f.Press("bOk");
                }));
                // The first step waits until the program's configuration holds a language. The
                // second opens the dialog again to read the settings back.
                host.Run(() => (language = MyUtils.configParams.language) >= 0,
                    ConfigHost.Configure(host, f => next = J(new[] { f.Get<ComboBox>("cbLang").Text, f.Get<CheckBox>("cbAutostart").Checked + "", f.Get<CheckBox>("cbAskOptions").Checked + "" })));

                Assert.Contains(host.Seen, s => s.EndsWith(DropZoneHost.Text("AskChangeLang")));
                Assert.Equal(1, language);
                using (RegistryKey key = DropZoneHost.SettingsKey())
                {
                    Assert.Equal(1, key.GetValue("lang"));
                    Assert.Equal(1, key.GetValue("ask-options"));
                }
                // Autostart is stored as the executable's path in the current user's Run key.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
                    Assert.Equal(Application.ExecutablePath, key.GetValue("eDocDropZone"));
                Assert.Equal(MyUtils.languages[1] + ",True,True", next);
            }
        }

        [Fact]
        public void ChainsCopiedOrRenamedKeepTheirFolderSettingsWhenAnotherChainIsCurrentOnOk()
        {
            using (var host = new DropZoneHost())
            {
                host.AddReadyPrinter();
                host.AddChain("PDF Printer", "Archive", "Stamp");
                // Non-default folder settings on Stamping, which must reach both its copy and its
                // new name even though Archive is the chain selected at OK.
                using (RegistryKey key = ChainKey("Stamping"))
                {
                    key.SetValue("ask-folder", 1);
                    key.SetValue("action-proccessed-file", (int)ProccessedFileAction.delete);
                }
                host.Run(ConfigHost.Configure(host, f =>
                {
                    ComboBox chains = f.Get<ComboBox>("cbChains");
                    f.Press("bChainCopy");
                    Select(chains, "Stamping");
                    f.Get<TextBox>("tbName").Text = "Stamps";
                    f.Press("bRenameChain");
                    Select(chains, "Archive");
                    f.Press("bOk");
                }));

                foreach (string chain in new[] { "Copy of Stamping", "Stamps" })
                    using (RegistryKey key = ChainKey(chain))
                        Assert.Equal(new object[] { 1, 0 }, new[] { key.GetValue("ask-folder"), key.GetValue("action-proccessed-file") });
            }
        }

        [Fact]
        public void APluginIsConfiguredWhenThePrinterHasNoChain()
        {
            using (var host = new DropZoneHost())
            {
                // A printer with no chain. Its plugin is configured from the available list, so
                // the CHAIN argument is empty.
                host.AddPrinter("PDF Printer");
                string log = host.AddPlugin("PDF Printer", "Stamp");
                File.AppendAllText(Path.Combine(host.Root, "PDF Printer", "Plugins", "Stamp.ini"), "HasUI=yes\n");
                host.Run(ConfigHost.Configure(host, f =>
                {
                    f.ClickRow("dgvAvailablePlugins", "Stamp");
                    f.Press("bPluginConfigure");
                }), () => File.Exists(log));

                Assert.Matches("^/Config /PARENTHWND=[0-9]+ /LANG=EN /NAME=Stamp /CHAIN= /PRINTER=PDF Printer$", File.ReadAllText(log).Trim());
            }
        }

        [Fact]
        public void ANewChainTakesAFreeIdAndKeepsTheChainStoredAfterAnEmptyOne()
        {
            using (var host = new DropZoneHost())
            {
                host.AddReadyPrinter();
                host.AddChain("PDF Printer", "Gone");
                host.AddChain("PDF Printer", "Archive", "Stamp");
                // Gone was stored after Stamping, so blanking Chain2 leaves an empty chain value
                // between Stamping and Archive.
                using (RegistryKey key = DropZoneHost.PrinterKey("PDF Printer", "Plugins")) key.SetValue("Chain2", "");
                string next = null;
                host.Run(ConfigHost.Configure(host, f =>
                {
                    f.Press("bChainNew");
                    f.Press("bOk");
                }));
                host.Run(ConfigHost.Configure(host, f => next = J(f.Items("cbChains"))));

                // The new chain takes the free ID Chain2 and is listed between Stamping and
                // Archive. Archive, stored after the empty value, is still read.
                Assert.Equal("Stamping,New chain,Archive", next);
            }
        }

        [Fact]
        public void ChainsStoredWithAGapInTheirNumberingAreCopiedAndSavedWholeBesideAPrinterWithoutPluginsFolder()
        {
            using (var host = new DropZoneHost())
            {
                host.AddReadyPrinter();
                // AddPrinter returns the printer's folder, and its Plugins folder is removed so a
                // second printer has none.
                Directory.Delete(Path.Combine(host.AddPrinter("Bare Printer"), "Plugins"));
                StartTests.StoreChainsWithAGap();
                string next = null;
                host.Run(ConfigHost.Configure(host, f =>
                {
                    f.Press("bChainCopy");
                    f.Press("bOk");
                }));
                host.Run(ConfigHost.Configure(host, f => next = J(f.Items("cbChains"))));

                Assert.Equal("Stamping,Archive,Copy of Stamping", next);
                // All three chains are saved, with the copy current as Chain3.
                using (RegistryKey key = DropZoneHost.PrinterKey("PDF Printer", "Plugins"))
                    Assert.Equal(new object[] { 3, "010", "Chain3" }, new[] { "ChainCount", "Delete processed", "Current chain" }.Select(v => key.GetValue(v)));
            }
        }
    }
}
