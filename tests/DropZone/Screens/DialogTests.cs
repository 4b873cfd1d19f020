/*
 * Drives three small dialogs through the host's Answer callback, which receives each form the
 * program opens and returns its result. The About box is reached from the drop zone menu. The Ask
 * action dialog comes from a save-file action whose target already exists. The Ask chain dialog
 * comes from a printer that asks for a chain. Each test prepares the registry and folders, presses
 * the dialog's buttons, and then checks host.Seen together with the files or logs left behind.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using eDocDropZone;
using Microsoft.Win32;
using Xunit;

namespace Tests.DropZone
{
    /// <summary>The program's small dialogs: About (D4), Ask action (D5), Ask chain (D6).</summary>
    public class DialogTests
    {
        /// <summary>
        /// Searches the whole control tree, and Single throws when the name is missing or found
        /// twice, which fails the test at that point.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void InfoShowsTheAboutBoxWithTheLogoAndHidesTheDropZoneUntilItCloses()
        {
            using (var host = new DropZoneHost())
            {
                host.AddReadyPrinter();
                // The values are nullable so the wait condition can tell whether the About answer
                // has run at all.
                bool? shownWhileOpen = null, shownAfter = null, flagAfter = null;
                Image logo = null;
                host.Answer = f =>
                {
                    if (!(f is AboutFrm)) return DialogResult.OK;
                    shownWhileOpen = MyUtils.dropZoneForm.Visible;
                    logo = Find<Control>(f, "commonAboutControl1").Controls.OfType<PictureBox>().Single().Image;
                    Find<Button>(f, "btnClose").PerformClick();
                    // Returns the result that the close button set on the form.
                    return f.DialogResult;
                };
                // The first step posts the click. The condition then waits until the answer has
                // run and no AboutFrm is left open. The last step reads the drop zone's state
                // after the box has closed.
                host.Run(
                    () =>
                    {
                        ToolStripItem info = DropZoneHost.MenuItem(DropZoneHost.OpenMenu(), "mnuInfo");
                        // The context menu is closed before the click is posted, so only the About
                        // box is on screen.
                        MyUtils.dropZoneForm.ContextMenuStrip.Close();
                        // Shown from the message loop: the program's timer does not tick inside its own tick.
                        MyUtils.dropZoneForm.BeginInvoke((Action)info.PerformClick);
                        return true;
                    },
                    () => shownWhileOpen != null && !Application.OpenForms.OfType<AboutFrm>().Any(),
                    () =>
                    {
                        shownAfter = MyUtils.dropZoneForm.Visible;
                        flagAfter = MyUtils.infoDisplayed;
                        return true;
                    });

                Assert.Contains(host.Seen, s => s.StartsWith("AboutFrm"));
                Assert.False(shownWhileOpen);
                Assert.NotNull(logo);
                Assert.True(shownAfter);
                // infoDisplayed must be cleared again once the box is gone.
                Assert.False(flagAfter);
            }
        }

        /// <summary>The save-file action on a target that exists, with "ask" as the setting.</summary>
        [Theory]
        [InlineData("rdbAutonumber", "doc.pdf=old doc-1.pdf=new")]
        [InlineData("rdbReplaceExisting", "doc.pdf=new")]
        [InlineData(null, "doc.pdf=old")]
        public void AskActionOkSavesWithTheCheckedChoiceAndCancelSkipsTheFile(string choice, string expected)
        {
            // The expected string lists each file in the output folder in name order as
            // name=content. Autonumber keeps the old doc.pdf and writes doc-1.pdf. Replace
            // overwrites doc.pdf with "new". Cancel leaves only the old file.
            using (var host = new DropZoneHost())
            {
                host.AddReadyPrinter();
                string output = Path.Combine(host.Root, "out");
                Directory.CreateDirectory(output);
                File.WriteAllText(Path.Combine(output, "doc.pdf"), "old");
                using (RegistryKey key = DropZoneHost.PrinterKey("PDF Printer", "Action"))
                {
                    key.SetValue("Enabled", 1);
                    key.SetValue("ActionType", (int)actionTypeEx.actionSaveFile);
                }
                using (RegistryKey key = DropZoneHost.PrinterKey("PDF Printer", "Plugins"))
                {
                    key.SetValue("DestinationFolder", output);
                    key.SetValue("Filename", "%DOCNAME%");
                    // IfFileExistsAction is stored as the enum's number in a string, unlike the
                    // int values written to the Action key.
                    key.SetValue("IfFileExistsAction", ((int)saveAsIfDestinatioExistsTypeEx.askForAction).ToString());
                }
                string pdf = Path.Combine(host.Root, "doc.pdf");
                File.WriteAllText(pdf, "new");
                host.Answer = f =>
                {
                    if (!(f is AskAction)) return DialogResult.OK;
                    // A null choice stands for Cancel and leaves every radio button as it was.
                    if (choice != null) Find<RadioButton>(f, choice).Checked = true;
                    Find<Button>(f, choice != null ? "btnOK" : "btnCancel").PerformClick();
                    return f.DialogResult;
                };
                // The condition waits for a status form in all three cases, so the test expects
                // one to appear even when Cancel skipped the file.
                host.Run(
                    () => { DropZoneHost.Drop(pdf); return true; },
                    () => host.Seen.Any(s => s.StartsWith("StatusForm")));

                // There is exactly one prompt, for the one target that exists.
                Assert.Single(host.Seen, s => s.StartsWith("AskAction"));
                Assert.Equal(expected, string.Join(" ", Directory.GetFiles(output).OrderBy(p => p)
                    .Select(p => Path.GetFileName(p) + "=" + File.ReadAllText(p))));
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AskChainListsTheNamedChainsWithTheCurrentOneAndOkProcessesWithItCancelWithNone(bool ok)
        {
            using (var host = new DropZoneHost())
            {
                // The returned log path is checked at the end for the plugin run's arguments, or
                // for its absence.
                string log = host.AddReadyPrinter(chain: "Stamping");
                // This chain has an empty name, and the dialog's expected list leaves it out.
                host.AddChain("PDF Printer", "", "Stamp");
                host.AddChain("PDF Printer", "Archive", "Stamp");
                using (RegistryKey key = DropZoneHost.PrinterKey("PDF Printer", "Plugins"))
                {
                    // With Stamping stored first, the unnamed chain second and Archive third,
                    // Chain3 names Archive, which the dialog is expected to preselect.
                    key.SetValue("Current chain", "Chain3");
                    key.SetValue("Ask Chain", 1);
                }
                string pdf = Path.Combine(host.Root, "doc.pdf");
                File.WriteAllText(pdf, "%PDF-1.4");
                string[] listed = null;
                string selected = null;
                host.Answer = f =>
                {
                    if (!(f is AskChainForm)) return DialogResult.OK;
                    ComboBox chains = Find<ComboBox>(f, "cbChains");
                    listed = chains.Items.Cast<eDocChain>().Select(c => c.Name).ToArray();
                    selected = ((eDocChain)chains.SelectedItem).Name;
                    Find<Button>(f, ok ? "btOk" : "btCancel").PerformClick();
                    return f.DialogResult;
                };
                // On Cancel no status form is expected, so the wait is for the Ask chain prompt
                // itself.
                host.Run(
                    () => { DropZoneHost.Drop(pdf); return true; },
                    () => host.Seen.Any(s => s.StartsWith(ok ? "StatusForm" : "AskChainForm")));

                Assert.Equal(new[] { "Stamping", "Archive" }, listed);
                Assert.Equal("Archive", selected);
                // OK passes the chain's stored id to the run, not its name; Cancel runs nothing,
                // so the log is never written.
                if (ok) Assert.Contains("/CHAIN=Chain3 ", File.ReadAllText(log));
                else Assert.False(File.Exists(log));
            }
        }
    }
}
