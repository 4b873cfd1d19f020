/*
 * Starts the program inside a DropZoneHost with printers, chains and templates prepared in the
 * registry, then checks what the program set up. The tests cover the current printer on first and
 * later starts, the drop zone and tray icon, and the printers, templates, chains and toggles in
 * the drop zone menu. They also cover startup messages that let the program go on, chains stored
 * with a gap in their numbering, the plugin run for a dropped PDF, and how SaveAsSettings reads
 * the stored action for an existing file. Values are captured inside a Run step and asserted after
 * the run, along with the registry.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using eDocDropZone;
using Microsoft.Win32;
using Xunit;

namespace Tests.DropZone
{
    public class StartTests
    {
        [Fact]
        public void StartsOnTheStoredPrinterWithDropZoneAndTrayIconAndSavesSettingsOnExit()
        {
            using (var host = new DropZoneHost())
            {
                // Two printers are added, and the expected current one is PDF Printer, not the
                // first in the list.
                host.AddPrinter("First Printer");
                host.AddReadyPrinter("PDF Printer");
                bool shown = false;
                string current = null;
                object icon = null;
                host.Run(() =>
                {
                    shown = MyUtils.dropZoneForm.Visible;
                    current = MyUtils.currentPrinter.Name;
                    // trayIcon is a private field of MainForm, so it is read by reflection.
                    var tray = (NETCommon.UI.TrayIcon)typeof(MainForm).GetField("trayIcon", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MyUtils.mainForm);
                    icon = tray.Icon;
                    // A menu toggle: changed now, saved on exit.
                    ContextMenuStrip menu = DropZoneHost.OpenMenu();
                    // The new toggle state is checked in the registry only after the run ends,
                    // where it must be 1.
                    DropZoneHost.MenuItem(menu, "mnuAskOptions").PerformClick();
                    menu.Close();
                    return true;
                });

                // A normal start opens no form.
                Assert.Empty(host.Seen);
                Assert.True(shown);
                Assert.Equal("PDF Printer", current);
                Assert.NotNull(icon);
                using (RegistryKey key = DropZoneHost.SettingsKey())
                {
                    Assert.Equal(1, key.GetValue("ask-options"));
                    Assert.Equal("PDF Printer", key.GetValue("current-printer"));
                }
            }
        }

        [Theory]
        [InlineData(DropZoneHost.Driver, "AvailablePuginsError")]
        [InlineData(DropZoneHost.Driver, "InvalidChain", "AddChain")]
        [InlineData("Another Driver", "CannotDetect", "InvalidPrinters")]
        public void StartWithAHarmlessMistakeShowsItsMessageAndGoesOn(string driver, params string[] messages)
        {
            using (var host = new DropZoneHost())
            {
                host.AddPrinter("PDF Printer", driver);
                // Only the InvalidChain case gets a plugin, on a printer that was not made ready.
                if (messages[0] == "InvalidChain") host.AddPlugin("PDF Printer", "Stamp");
                bool running = false;
                // running records that the drop zone is still visible despite the messages.
                host.Run(() => running = MyUtils.dropZoneForm.Visible);

                // For each message key, the text from DropZoneHost.Text must appear in some entry
                // of Seen.
                foreach (string message in messages) Assert.Contains(host.Seen, s => s.Contains(DropZoneHost.Text(message)));
                Assert.True(running);
            }
        }

        [Fact]
        public void TheFirstStartMakesTheFirstPrinterCurrentAndSavesIt()
        {
            using (var host = new DropZoneHost())
            {
                host.AddReadyPrinter("First Printer");
                host.AddReadyPrinter("Second Printer");
                // Removing current-printer turns this into a first start.
                using (RegistryKey key = DropZoneHost.SettingsKey()) key.DeleteValue("current-printer");
                string[] printers = null;
                host.Run(() =>
                {
                    ContextMenuStrip menu = DropZoneHost.OpenMenu();
                    printers = Items(DropZoneHost.MenuItem(menu, "mnuPrinters"));
                    menu.Close();
                    return true;
                });

                Assert.Empty(host.Seen);
                // " *" marks the checked item, here the first printer.
                Assert.Equal(new[] { "First Printer *", "Second Printer" }, printers);
                using (RegistryKey key = DropZoneHost.SettingsKey()) Assert.Equal("First Printer", key.GetValue("current-printer"));
            }
        }

        [Fact]
        public void DropZoneMenuListsPrintersTemplatesAndChainsWithTheCurrentOnesAndTheToggles()
        {
            using (var host = new DropZoneHost())
            {
                host.AddPrinter("Another Printer");
                // Another Printer is not ready; PDF Printer is ready, with chain Stamping and
                // template Default.
                host.AddReadyPrinter("PDF Printer", chain: "Stamping", template: "Default");
                host.AddTemplate("PDF Printer", "Letter");
                host.AddChain("PDF Printer", "Archive", "Stamp");
                using (RegistryKey key = DropZoneHost.PrinterKey("PDF Printer", "Plugins"))
                {
                    // Chain2 is Archive, the second chain after Stamping, so Archive is the one
                    // expected to be checked.
                    key.SetValue("Current chain", "Chain2");
                    key.SetValue("Ask Chain", 1);
                }
                // Esf names Letter as the current template.
                using (RegistryKey key = DropZoneHost.PrinterKey("PDF Printer", "Standard")) key.SetValue("Esf", "Letter");
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(MyUtils.regPath + @"\PDF Printer\Archive"))
                {
                    // Archive's own key turns on folder monitoring, which the monitor toggle is
                    // expected to show.
                    key.SetValue("monitor-folder", 1);
                    key.SetValue("monitored-folder-path", Path.Combine(host.Root, "monitored"));
                }
                using (RegistryKey key = DropZoneHost.SettingsKey())
                {
                    key.SetValue("ask-options", 0);
                    key.SetValue("enable-file-queue", 1);
                }
                string[] printers = null, templates = null, chains = null;
                bool[] toggles = null;
                host.Run(() =>
                {
                    ContextMenuStrip menu = DropZoneHost.OpenMenu();
                    printers = Items(DropZoneHost.MenuItem(menu, "mnuPrinters"));
                    // Templates are sorted, so their order in the menu is not part of the check.
                    templates = Items(DropZoneHost.MenuItem(menu, "mnuEsfx")).OrderBy(t => t).ToArray();
                    chains = Items(DropZoneHost.MenuItem(menu, "mnuChains"));
                    // Expected states: ask chain on, ask options off, folder monitoring on, file
                    // queue on, and drop zone shown.
                    toggles = new[] { "mnuAskChain", "mnuAskOptions", "mnuMonitorizeFolder", "mnuEnableFileQueue", "mnuShowDropZone" }
                        .Select(n => DropZoneHost.MenuItem(menu, n).Checked).ToArray();
                    menu.Close();
                    return true;
                });

                Assert.Equal(new[] { "Another Printer", "PDF Printer *" }, printers);
                Assert.Equal(new[] { "Default", "Letter *" }, templates);
                Assert.Equal(new[] { "Stamping", "Archive *" }, chains);
                Assert.Equal(new[] { true, false, true, true, true }, toggles);
                Assert.Empty(host.Seen);
            }
        }

        [Fact]
        public void ATemplateChosenFromTheMenuIsAppliedToThePrinter()
        {
            using (var host = new DropZoneHost())
            {
                host.AddReadyPrinter("PDF Printer", template: "Default");
                // Letter's content sets Resolution to 600, which must reach the printer's Standard
                // key together with Esf.
                host.AddTemplate("PDF Printer", "Letter", "<Standard Resolution=\"600\" />");
                host.Run(() =>
                {
                    ContextMenuStrip menu = DropZoneHost.OpenMenu();
                    DropZoneHost.MenuItem(menu, "mnuEsfx").DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Letter").PerformClick();
                    menu.Close();
                    return true;
                });

                using (RegistryKey key = DropZoneHost.PrinterKey("PDF Printer", "Standard"))
                {
                    Assert.Equal("Letter", key.GetValue("Esf"));
                    Assert.Equal("600", key.GetValue("Resolution"));
                }
            }
        }

        /// <summary>PDF Printer's Stamping stored as Chain2 and Archive as Chain3, Chain1 empty; only Archive deletes processed files.</summary>
        internal static void StoreChainsWithAGap()
        {
            using (RegistryKey key = DropZoneHost.PrinterKey("PDF Printer", "Plugins"))
            {
                // ChainCount is 3 because the empty Chain1 is counted too.
                key.SetValue("ChainCount", 3);
                key.SetValue("Chain1", "");
                key.SetValue("Chain2", "Stamping\t\tStamp\t");
                key.SetValue("Chain3", "Archive\t\tStamp\t");
                // Holds one digit per listed chain: 0 for Stamping and 1 for Archive, which gives
                // the expected false, true.
                key.SetValue("Delete processed", "01");
                key.SetValue("Current chain", "Chain2");
            }
        }

        [Fact]
        public void ChainsStoredWithAGapInTheirNumberingAreAllListed()
        {
            using (var host = new DropZoneHost())
            {
                host.AddReadyPrinter();
                StoreChainsWithAGap();
                string[] chains = null;
                bool[] deleting = null;
                host.Run(() =>
                {
                    ContextMenuStrip menu = DropZoneHost.OpenMenu();
                    chains = Items(DropZoneHost.MenuItem(menu, "mnuChains"));
                    menu.Close();
                    // DelProc is read from each chain in list order.
                    deleting = MyUtils.currentPrinter.Chains.Select(c => c.DelProc).ToArray();
                    return true;
                });

                Assert.Equal(new[] { "Stamping *", "Archive" }, chains);
                Assert.Equal(new[] { false, true }, deleting);
            }
        }

        /// <summary>A submenu's items, the checked ones marked with " *".</summary>
        private static string[] Items(ToolStripMenuItem menu)
        {
            // The cast throws if the submenu holds a separator or any other kind of item.
            return menu.DropDownItems.Cast<ToolStripMenuItem>().Select(i => i.Text + (i.Checked ? " *" : "")).ToArray();
        }

        [Fact]
        public void DroppedPdfRunsThroughTheCurrentChainsPlugin()
        {
            using (var host = new DropZoneHost())
            {
                string log = host.AddReadyPrinter();
                string pdf = Path.Combine(host.Root, "doc.pdf");
                string text = Path.Combine(host.Root, "notes.txt");
                // The text file is dropped alongside the PDF, but only the PDF is expected in the
                // run.
                File.WriteAllText(pdf, "%PDF-1.4");
                File.WriteAllText(text, "notes");
                host.Run(
                    () => { DropZoneHost.Drop(pdf, text); return true; },
                    () => host.Seen.Any(s => s.StartsWith("StatusForm")));

                string[] runs = File.ReadAllLines(log);
                Assert.Single(runs);
                // One run is expected, with the first chain's id and the files given by name only.
                Assert.Contains("/CHAIN=Chain1 /PRINTER=PDF Printer", runs[0]);
                Assert.EndsWith("/FILES=doc.pdf", runs[0]);
                // The status form must report doc.pdf as Done.
                Assert.Contains(host.Seen, s => s.StartsWith("StatusForm") && s.Contains("doc.pdf Done"));
            }
        }

        [Theory]
        [InlineData("2", saveAsIfDestinatioExistsTypeEx.replaceExistingFile)]
        [InlineData("x", saveAsIfDestinatioExistsTypeEx.askForAction)]
        [InlineData("7", saveAsIfDestinatioExistsTypeEx.askForAction)]
        [InlineData(null, saveAsIfDestinatioExistsTypeEx.askForAction)]
        public void PrinterSettingsReadTheStoredActionIfTheFileExists(string stored, saveAsIfDestinatioExistsTypeEx expected)
        {
            using (new DropZoneHost())
            {
                using (RegistryKey key = DropZoneHost.PrinterKey("PDF Printer", "Plugins"))
                {
                    // A null value leaves IfFileExistsAction absent.
                    if (stored != null) key.SetValue("IfFileExistsAction", stored);
                }
                // Starting from autoNumber shows that the read overwrites the value. "2" gives
                // replaceExistingFile, while "x", "7" or a missing value fall back to
                // askForAction.
                var settings = new SaveAsSettings { actionIfFileExists = saveAsIfDestinatioExistsTypeEx.autoNumber };
                settings.ReadInfoReg("PDF Printer");

                Assert.Equal(expected, settings.actionIfFileExists);
            }
        }
    }
}
