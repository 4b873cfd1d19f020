/*
 * Drives the drop zone program end to end through DropZoneHost: each test sets up printers,
 * plugins, chains and registry settings, runs Program.Main with a list of steps, then checks the
 * dialogs recorded in Seen, the runs that Proc.Runs reports and the files left in folders. The
 * host's timer calls each step on the program's thread and retries it on later ticks while it
 * returns false, so waits are written as conditions, such as a monitored file no longer existing.
 * Answer callbacks both reply to modal dialogs and drive them, often by queueing work with
 * BeginInvoke onto the dialog's own message loop so that nested dialogs are still recorded and
 * answered. Tests that use the file queue empty QueueForm.QueueFolder first, so that the folder
 * holds only their own files when it is checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using eDocDropZone;
using Microsoft.Win32;
using Xunit;

namespace Tests.DropZone
{
    /// <summary>F4 to F7: the monitored folder, the file queue, the questions before processing, the menus.</summary>
    public class MonitorQueueMenuTests
    {
        /// <summary>
        /// Expects monitoring to pick up a.pdf while it is on, leave b.pdf alone while it is
        /// toggled off, and leave c.pdf alone while the configuration dialog is open; a file counts
        /// as processed once it has gone from the monitored folder.
        /// </summary>
        [Fact]
        public void MonitoredFolderIsProcessedEverySecondWhileOnAndNotWhileTheConfigurationIsOpen()
        {
            using (var h = new DropZoneHost())
            {
                Proc.Setup(h, "Stamp");
                string mon = Proc.Dir(h, "mon");
                // Turns monitoring on for the Stamping chain, points it at the new folder and
                // turns the confirmation off, so processing runs without a dialog of its own.
                Proc.Chain("Stamping", "monitor-folder", 1, "monitored-folder-path", mon, "show-confirmation", 0);
                string doc = Proc.Pdf(h, "doc");
                bool waitedWhileOff = false, waitedWhileConfig = false;
                // Only the configuration dialog does work here: c.pdf is dropped into the
                // monitored folder while that modal form is being answered, time is let pass, and
                // the file's presence is recorded before the dialog is cancelled.
                h.Answer = f =>
                {
                    if (!(f is FConfig)) return DialogResult.OK;
                    File.Copy(doc, Path.Combine(mon, "c.pdf"));
                    Proc.Pump(2.5);
                    waitedWhileConfig = File.Exists(Path.Combine(mon, "c.pdf"));
                    return DialogResult.Cancel;
                };
                // Replaced in the third step, before the wait step that follows it reads the
                // value.
                DateTime t = DateTime.MaxValue;
                // Each toggle-off check waits 2.5 s, longer than the one-second monitoring
                // interval, so a file still there afterwards was skipped on purpose and not merely
                // not reached yet.
                h.Run(
                    () => { File.Copy(doc, Path.Combine(mon, "a.pdf")); return true; },
                    () => !File.Exists(Path.Combine(mon, "a.pdf")),
                    () => { Proc.Menu("mnuMonitorizeFolder"); File.Copy(doc, Path.Combine(mon, "b.pdf")); t = DateTime.Now; return true; },
                    () => DateTime.Now > t.AddSeconds(2.5),
                    () => { waitedWhileOff = File.Exists(Path.Combine(mon, "b.pdf")); Proc.Menu("mnuMonitorizeFolder"); return true; },
                    () => !File.Exists(Path.Combine(mon, "b.pdf")),
                    () => { Proc.Menu("mnuConfig", later: true); return true; },
                    () => !File.Exists(Path.Combine(mon, "c.pdf")));

                Assert.True(waitedWhileOff);
                Assert.True(waitedWhileConfig);
                // The text after the last '=' of each run is the processed file's name, so this
                // checks that there were three runs, in the order the files were copied.
                Assert.Equal(new[] { "a.pdf", "b.pdf", "c.pdf" }, Proc.Runs(h).Select(r => r.Substring(r.LastIndexOf('=') + 1)));
            }
        }

        /// <summary>
        /// With the drop zone hidden the monitored folder must still be processed, and each copy
        /// must be picked up on a later pass, not only the first.
        /// </summary>
        [Fact]
        public void WithTheDropZoneHiddenTheMonitoredFolderIsProcessedPassAfterPass()
        {
            using (var h = new DropZoneHost())
            {
                Proc.Setup(h, "Stamp");
                string mon = Proc.Dir(h, "mon");
                Proc.Chain("Stamping", "monitor-folder", 1, "monitored-folder-path", mon, "show-confirmation", 0);
                using (RegistryKey key = DropZoneHost.SettingsKey()) key.SetValue("show-drop-zone", 0);
                string doc = Proc.Pdf(h, "doc");
                h.Run(
                    () => { File.Copy(doc, Path.Combine(mon, "a.pdf")); return true; },
                    () => !File.Exists(Path.Combine(mon, "a.pdf")),
                    () => { File.Copy(doc, Path.Combine(mon, "b.pdf")); return true; },
                    () => !File.Exists(Path.Combine(mon, "b.pdf")));

                // No dialog may open at all while the drop zone is hidden and confirmation is off.
                Assert.Empty(h.Seen);
                Assert.Equal(new[] { "a.pdf", "b.pdf" }, Proc.Runs(h).Select(r => r.Substring(r.LastIndexOf('=') + 1)));
            }
        }

        /// <summary>
        /// Dropping with the queue enabled asks whether to queue the files; the queue is then
        /// rearranged by its buttons, processed, and must yield one merged document that goes
        /// through the chain once.
        /// </summary>
        [Fact]
        public void QueuedFilesAreArrangedThenMergedIntoOneDocumentThatRunsThroughTheChain()
        {
            using (var h = new DropZoneHost())
            {
                Proc.Setup(h, "Stamp");
                using (RegistryKey key = DropZoneHost.SettingsKey()) key.SetValue("enable-file-queue", 1);
                foreach (string f in Directory.Exists(QueueForm.QueueFolder) ? Directory.GetFiles(QueueForm.QueueFolder) : new string[0]) File.Delete(f);
                string a = Proc.Pdf(h, "a", "Title A"), b = Proc.Pdf(h, "b", "Title B"), c = Proc.Pdf(h, "c", "Title C");
                string[] rows = null, files = null;
                // Worked trace: the dropped a and b plus the added c and a give a, b, c, a; moving
                // row 2 up gives a, c, b, a; moving row 0 down gives c, a, b, a; deleting row 3
                // leaves c, a, b; renaming row 0 gives first, a, b.
                Action<QueueForm> drive = q =>
                {
                    var grid = Proc.Field<DataGridView>(q, "gridFiles");
                    q.AddPaths(new[] { c, a }, false, 0);
                    Action<int, string> click = (i, item) =>
                    {
                        Proc.SelectRow(grid, i);
                        Proc.Field<ToolStripItem>(q, item).PerformClick();
                    };
                    click(2, "btnMoveUp");
                    click(0, "btnMoveDown");
                    click(3, "btnDelete");
                    click(0, "mnuRename");
                    grid.EditingControl.Text = "first";
                    grid.EndEdit();
                    // The rows and the queue folder's files are captured before Process is
                    // clicked, because processing empties the folder.
                    rows = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
                    files = Directory.GetFiles(QueueForm.QueueFolder).Select(Path.GetFileName).OrderBy(n => n).ToArray();
                    Proc.Field<ToolStripItem>(q, "btnProcess").PerformClick();
                };
                // The queue is driven from its own message loop, so that the host answers the dialogs it opens.
                h.Answer = f =>
                {
                    // BeginInvoke runs drive only after the queue's modal loop has started, so the
                    // dialogs that its buttons open reach the host's timer.
                    if (f is QueueForm) f.BeginInvoke(drive, f);
                    // Giving the queue None leaves it open, because a modal form only closes for
                    // another result; message boxes get Yes, which accepts the question that adds
                    // the dropped files to the queue.
                    return f is QueueForm ? DialogResult.None : f.GetType().Name == "MessageBoxForm" ? DialogResult.Yes : DialogResult.OK;
                };
                h.Run(() => { DropZoneHost.Drop(a, b); return true; }, Proc.Status(h));

                Assert.Contains(h.Seen, s => s.Contains(DropZoneHost.Text("AskAddToQueue")));
                Assert.Equal(new[] { "first", "a", "b" }, rows);
                Assert.Equal(new[] { "a.pdf", "b.pdf", "first.pdf" }, files);
                Assert.Empty(Directory.GetFiles(QueueForm.QueueFolder));
                string merged = Path.Combine(h.Root, "proc", "first.pdf");
                // One run only, on the merged file, which takes the name of the queue's first row.
                Assert.EndsWith("/FILES=first.pdf", Assert.Single(Proc.Runs(h)));
                // Counts page objects, leaving out the /Pages tree node, so the merged file must
                // hold a page for each of the three queued files.
                Assert.Equal(3, Regex.Matches(File.ReadAllText(merged), @"/Type\s*/Page\b(?!s)").Count);
                // The merged file's metadata is read through PdfNET by reflection; its title must
                // come from c, the file that ended up first in the queue.
                var meta = Type.GetType("PdfNET.PdfDocument, PdfNET").GetMethod("GetMetadata").Invoke(null, new object[] { merged });
                Assert.Equal("Title C", ((System.Collections.Generic.IDictionary<string, string>)meta)["Title"]);
            }
        }

        /// <summary>
        /// A file that is not a PDF makes the merge fail: an error must be shown, no chain may run,
        /// and both queued files must stay in the queue folder.
        /// </summary>
        [Fact]
        public void AQueueWhoseMergeFailsSaysSoAndKeepsItsFiles()
        {
            using (var h = new DropZoneHost())
            {
                Proc.Setup(h, "Stamp");
                using (RegistryKey key = DropZoneHost.SettingsKey()) key.SetValue("enable-file-queue", 1);
                foreach (string f in Directory.Exists(QueueForm.QueueFolder) ? Directory.GetFiles(QueueForm.QueueFolder) : new string[0]) File.Delete(f);
                string broken = Path.Combine(h.Root, "broken.pdf");
                File.WriteAllText(broken, "not a PDF");
                h.Answer = f =>
                {
                    // The queue clicks Process; it is closed once the merge's error has been shown.
                    if (f is QueueForm) f.BeginInvoke((Action)(() => Proc.Field<ToolStripItem>(f, "btnProcess").PerformClick()));
                    else if (h.Seen.Count(s => s.StartsWith("MessageBoxForm")) == 2) MyUtils.queueForm.BeginInvoke((Action)MyUtils.queueForm.Close);
                    // Seen gets each dialog before Answer is called, so the count already includes
                    // the box being answered; the close is queued while the second message box,
                    // the merge error after the add-to-queue question, is answered.
                    return f is QueueForm ? DialogResult.None : f.GetType().Name == "MessageBoxForm" ? DialogResult.Yes : DialogResult.OK;
                };
                // Ends once the queue has been seen and then hidden by the posted Close.
                h.Run(() => { DropZoneHost.Drop(broken, Proc.Pdf(h, "a")); return true; }, () => h.Seen.Exists(s => s.StartsWith("QueueForm")) && !MyUtils.queueForm.Visible);

                Assert.Empty(Proc.Runs(h));
                // Both files, the broken one included, stay in the queue folder.
                Assert.Equal(new[] { "a.pdf", "broken.pdf" }, Directory.GetFiles(QueueForm.QueueFolder).Select(Path.GetFileName).OrderBy(n => n));
            }
        }

        /// <summary>
        /// Calls MergeFiles directly, without running the program, with the first input placed in
        /// the system's temporary folder.
        /// </summary>
        [Fact]
        public void AMergeWhoseFirstFileIsInTheTempFolderKeepsItAndWritesTheMergedDocumentBesideIt()
        {
            using (var h = new DropZoneHost())
            {
                // Named after the host's unique Root folder, so the copy cannot collide with
                // another file in the temporary folder.
                string first = Path.Combine(Path.GetTempPath(), Path.GetFileName(h.Root) + ".pdf"), merged = null;
                File.Copy(Proc.Pdf(h, "a"), first);
                try
                {
                    var merge = new MergeFiles();
                    merge.AddFile(first);
                    merge.AddFile(Proc.Pdf(h, "b"));
                    merged = merge.Merge();

                    // The first input's content must be left unchanged by the merge.
                    Assert.Equal(File.ReadAllText(Proc.Pdf(h, "a")), File.ReadAllText(first));
                    Assert.Equal(Path.GetDirectoryName(first), Path.GetDirectoryName(merged));
                    // Two page objects, one for each input file.
                    Assert.Equal(2, Regex.Matches(File.ReadAllText(merged), @"/Type\s*/Page\b(?!s)").Count);
                }
                finally
                {
                    File.Delete(first);
                    if (merged != "" && merged != first) File.Delete(merged);
                }
            }
        }

        /// <summary>
        /// Keys are delivered through the queue's own message loop: Delete on a selected row
        /// removes it after a question, F2 starts a rename, and Delete and Enter inside the edit
        /// box act on the text.
        /// </summary>
        [Fact]
        public void TheQueuesKeysDeleteTheSelectedFileAndRenameTheClickedOne()
        {
            using (var h = new DropZoneHost())
            {
                Proc.Setup(h, "Stamp");
                foreach (string f in Directory.Exists(QueueForm.QueueFolder) ? Directory.GetFiles(QueueForm.QueueFolder) : new string[0]) File.Delete(f);
                string[] queued = { Proc.Pdf(h, "one"), Proc.Pdf(h, "two"), Proc.Pdf(h, "three") };
                string[] rows = null;
                // Keys are posted to the queue's own message loop, as the keyboard's reach it.
                Type msg = typeof(Form).Assembly.GetType("System.Windows.Forms.Msg");
                // PostMessage is an internal method of the Mono Windows Forms backend, found by
                // reflection with its exact parameter types so that the right overload is chosen.
                MethodInfo post = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage", BindingFlags.NonPublic | BindingFlags.Static,
                    null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
                // Message 0x100 is a key-down, with the key code passed as the message's first
                // parameter.
                Action<Control, Keys> key = (c, k) => post.Invoke(null, new object[] { c.Handle, Enum.ToObject(msg, 0x100), (IntPtr)(int)k, IntPtr.Zero });
                h.Answer = f =>
                {
                    var q = f as QueueForm;
                    // Any other dialog is the question before a row is removed, which is accepted
                    // with Yes.
                    if (q == null) return DialogResult.Yes;
                    var grid = Proc.Field<DataGridView>(q, "gridFiles");
                    q.AddPaths(queued, false, 0);
                    // Each key once the previous one has taken effect; the queue closes after the rename or 10 s.
                    int stage = 0, ticks = 0;
                    var timer = new System.Windows.Forms.Timer { Interval = 100 };
                    timer.Tick += (s, e) =>
                    {
                        // A click on the current row starts no edit, so Delete still removes it.
                        if (stage == 0) { Proc.SelectRow(grid, 0); q.MouseClickRow("gridFiles", "one"); key(grid, Keys.Delete); stage = 1; }
                        else if (stage == 1 && grid.Rows.Count == 2)
                        {
                            // The stage is set before clicking, so that a tick coming during the
                            // click cannot start this branch again.
                            stage = 2;
                            q.MouseClickRow("gridFiles", "two");
                            key(grid, Keys.F2);
                        }
                        else if (stage == 2 && grid.IsCurrentCellInEditMode)
                        {
                            // Delete in the edit box deletes the letter after the caret.
                            var box = (TextBox)grid.EditingControl;
                            box.Text = "renamedX";
                            // With the caret at 7, after "renamed", Delete removes the trailing X;
                            // stage 3 then waits until the text reads exactly "renamed".
                            box.Select(7, 0);
                            key(box, Keys.Delete);
                            stage = 3;
                        }
                        else if (stage == 3 && grid.EditingControl?.Text == "renamed")
                        {
                            key(grid.EditingControl, Keys.Enter);
                            stage = 4;
                        }
                        else if ((stage == 4 && !grid.IsCurrentCellInEditMode) || ++ticks > 100)
                        {
                            rows = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
                            timer.Dispose();
                            q.Close();
                        }
                    };
                    timer.Start();
                    return DialogResult.None;
                };
                h.Run(() => { Proc.Menu("mnuShowFileQueue", later: true); return true; }, () => !MyUtils.queueForm.Visible);

                // Exactly one removal question: the click on the current row must not have started
                // an edit that would take the Delete key.
                Assert.Single(h.Seen, s => s.Contains(DropZoneHost.Text("AskRemoveFileQueue")));
                Assert.Equal(new[] { "renamed", "three" }, rows);
                Assert.Equal(new[] { "renamed.pdf", "three.pdf" }, Directory.GetFiles(QueueForm.QueueFolder).Select(Path.GetFileName).OrderBy(n => n));
            }
        }

        /// <summary>
        /// Each kind of question before processing can either cancel, leaving no run, or pick the
        /// second chain; in every case folder monitoring must be running again afterwards.
        /// </summary>
        [Theory]
        [InlineData("AskChainForm", false)]
        [InlineData("DialogForm", false)]
        [InlineData("FLaunchConfig", false)]
        [InlineData("FLaunchConfig", true)]
        public void QuestionsBeforeProcessingChooseTheChainOrCancelAndMonitoringResumes(string dialog, bool chooseSecondChain)
        {
            using (var h = new DropZoneHost())
            {
                Proc.Setup(h, "Stamp");
                h.AddChain(Proc.Printer, "Archive", "Stamp");
                foreach (string chain in new[] { "Stamping", "Archive" })
                    Proc.Chain(chain, "monitor-folder", 1, "monitored-folder-path", Proc.Dir(h, "mon"), "ask-folder", dialog == "DialogForm" || chain == "Archive" ? 1 : 0, "show-confirmation", 0);
                // Sets Ask Chain only for the AskChainForm case; the last assertion checks that
                // answering the dialogs leaves this value unchanged.
                Proc.Set(DropZoneHost.PrinterKey(Proc.Printer, "Plugins"), "Ask Chain", dialog == "AskChainForm" ? 1 : 0);
                using (RegistryKey key = DropZoneHost.SettingsKey()) key.SetValue("ask-options", dialog == "FLaunchConfig" ? 1 : 0);
                string doc = Proc.Pdf(h, "doc");
                bool monitoring = false;
                h.Answer = f =>
                {
                    // Cancel in every case except the one that picks a chain in the launch
                    // configuration.
                    if (!chooseSecondChain) return DialogResult.Cancel;
                    // Index 1 is Archive, stored as Chain2, which the run's /CHAIN argument must
                    // then name.
                    Proc.Field<ComboBox>(f, "cbChains").SelectedIndex = 1;
                    Proc.Click(f, f is AskChainForm ? "btOk" : "bOk");
                    return DialogResult.OK;
                };
                // The last step records the monitoring state only after the dialog has been
                // answered and, when a chain was chosen, its run has taken place.
                h.Run(
                    () => { DropZoneHost.Drop(doc); return true; },
                    () => h.Seen.Count > 0 && (!chooseSecondChain || Proc.Runs(h).Length > 0),
                    () => monitoring = Proc.Monitoring());

                // Exactly one dialog: choosing Archive in the launch configuration must not bring
                // the folder question, although Archive's ask-folder is on.
                Assert.True(h.Seen.Count == 1 && h.Seen[0].StartsWith(dialog), string.Join("; ", h.Seen));
                Assert.True(monitoring);
                if (chooseSecondChain) Assert.Contains("/CHAIN=Chain2 ", Proc.Runs(h).Single());
                else Assert.Empty(Proc.Runs(h));
                using (RegistryKey key = DropZoneHost.PrinterKey(Proc.Printer, "Plugins"))
                    Assert.Equal(dialog == "AskChainForm" ? 1 : 0, key.GetValue("Ask Chain"));
            }
        }

        /// <summary>
        /// With no current chain, a drop must ask for the chain even though Ask Chain is off, and
        /// must process the file with the chain picked.
        /// </summary>
        [Fact]
        public void WithNoCurrentChainTheChainPickedWhenDroppingProcessesTheFile()
        {
            using (var h = new DropZoneHost())
            {
                Proc.Setup(h, "Stamp");
                h.AddChain(Proc.Printer, "Archive", "Stamp");
                string doc = Proc.Pdf(h, "doc");
                h.Answer = f =>
                {
                    if (!(f is AskChainForm)) return DialogResult.OK;
                    Proc.Field<ComboBox>(f, "cbChains").SelectedIndex = 1;
                    Proc.Click(f, "btOk");
                    return DialogResult.OK;
                };
                // No current chain, as the configuration leaves it when the current chain is deleted.
                h.Run(() => { MyUtils.currentPrinter.CurrentChain = null; DropZoneHost.Drop(doc); return true; }, () => h.Seen.Count > 0 && Proc.Runs(h).Length > 0);

                // The chain question opens although Ask Chain was never set.
                Assert.StartsWith("AskChainForm", h.Seen[0]);
                Assert.Contains("/CHAIN=Chain2 ", Proc.Runs(h).Single());
            }
        }

        /// <summary>
        /// Archive asks for a processing folder; picking it in the chain question must bring that
        /// question next, and cancelling it must stop the run.
        /// </summary>
        [Fact]
        public void AChainChosenWhenDroppingAsksForItsOwnProcessingFolder()
        {
            using (var h = new DropZoneHost())
            {
                Proc.Setup(h, "Stamp");
                h.AddChain(Proc.Printer, "Archive", "Stamp");
                Proc.Chain("Archive", "ask-folder", 1);
                Proc.Set(DropZoneHost.PrinterKey(Proc.Printer, "Plugins"), "Ask Chain", 1);
                string doc = Proc.Pdf(h, "doc");
                h.Answer = f =>
                {
                    if (!(f is AskChainForm)) return DialogResult.Cancel;
                    Proc.Field<ComboBox>(f, "cbChains").SelectedIndex = 1;
                    Proc.Click(f, "btOk");
                    return DialogResult.OK;
                };
                // Waits for both dialogs: the chain question, then Archive's folder question,
                // which is cancelled.
                h.Run(() => { DropZoneHost.Drop(doc); return true; }, () => h.Seen.Count == 2);

                // The second dialog is the folder question, and cancelling it leaves no run.
                Assert.StartsWith("DialogForm", h.Seen[1]);
                Assert.Empty(Proc.Runs(h));
            }
        }

        /// <summary>The tray's menu (MainForm's) opens and its Ask-for-the-chain toggle works without a printer, and without a current chain.</summary>
        [Theory]
        [InlineData("Another Driver", new string[0])]
        [InlineData(DropZoneHost.Driver, new[] { "Stamping", "Archive" })]
        public void TheTrayMenuOpensWithoutAPrinterOrACurrentChain(string driver, string[] listed)
        {
            using (var h = new DropZoneHost())
            {
                h.AddPrinter(Proc.Printer, driver);
                Proc.Plugin(h, "Stamp");
                h.AddChain(Proc.Printer, "Stamping", "Stamp");
                h.AddChain(Proc.Printer, "Archive", "Stamp");
                string[] chains = null;
                // The stored current chain is replaced after start-up, so the menu must cope with
                // a value that matches no chain while the program is already running.
                h.Run(() =>
                {
                    // The stored current chain is one that no chain has (deleted by another program).
                    Proc.Set(DropZoneHost.PrinterKey(Proc.Printer, "Plugins"), "Current chain", "Chain9");
                    var tray = Proc.Field<ContextMenuStrip>(MyUtils.mainForm, "ctxTray");
                    // Two passes flip the Ask Chain toggle on and then off, so both directions run
                    // with a current chain that matches nothing; chains keeps the last pass's
                    // list.
                    for (int i = 0; i < 2; i++)
                    {
                        tray.Show(new System.Drawing.Point(5, 5));
                        chains = ((ToolStripMenuItem)tray.Items["mnuChains"]).DropDownItems.Cast<ToolStripItem>().Select(c => c.Text).ToArray();
                        tray.Items["mnuAskChain"].PerformClick();
                        tray.Close();
                    }
                    return true;
                });

                // A printer whose driver is not the program's lists no chains; the matching driver
                // lists both chains in the order they were added.
                Assert.Equal(listed, chains);
            }
        }

        /// <summary>
        /// Every change is made from the drop zone's menus; the asserts then read the registry to
        /// check that each choice was stored.
        /// </summary>
        [Fact]
        public void MenusChooseThePrinterAndTheChainAndTheTogglesTakeEffectUntilExit()
        {
            using (var h = new DropZoneHost())
            {
                h.AddReadyPrinter("Second Printer");
                h.AddChain("Second Printer", "Archive", "Stamp");
                // Archive's monitored folder is set ahead of time, so turning monitoring on while
                // Archive is current gives it a folder to watch.
                Proc.Set(Registry.CurrentUser.CreateSubKey(MyUtils.regPath + @"\Second Printer\Archive"), "monitored-folder-path", Proc.Dir(h, "mon"));
                Proc.Setup(h, "Stamp");
                bool monitoring = false;
                string[] chains = null;
                h.Run(() =>
                {
                    Proc.Menu("mnuAskOptions");
                    Proc.Menu("mnuPrinters", "Second Printer");
                    chains = MyUtils.currentPrinter.Chains.Select(c => c.Name).ToArray();
                    Proc.Menu("mnuChains", "Archive");
                    // Each toggle is clicked once, starting from off: Ask Chain, monitoring and
                    // the file queue all end up on.
                    foreach (string toggle in new[] { "mnuAskChain", "mnuMonitorizeFolder", "mnuEnableFileQueue" }) Proc.Menu(toggle);
                    monitoring = Proc.Monitoring();
                    Proc.Menu("mnuShowDropZone");
                    // If the drop zone were still open, this whole step would run again on the
                    // next tick and flip every toggle back.
                    return MyUtils.dropZoneForm == null;
                });

                Assert.True(monitoring);
                Assert.Equal(new[] { "Stamping", "Archive" }, chains);
                using (RegistryKey key = DropZoneHost.PrinterKey("Second Printer", "Plugins"))
                {
                    // Archive was the second chain added to Second Printer, so it is stored as
                    // Chain2.
                    Assert.Equal("Chain2", key.GetValue("Current chain"));
                    Assert.Equal(1, key.GetValue("Ask Chain"));
                }
                using (RegistryKey key = DropZoneHost.SettingsKey())
                    Assert.Equal(new object[] { "Second Printer", 1, 1, 0 }, new[] { "current-printer", "ask-options", "enable-file-queue", "show-drop-zone" }.Select(n => key.GetValue(n)));
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(MyUtils.regPath + @"\Second Printer\Archive"))
                    Assert.Equal(1, key.GetValue("monitor-folder"));
            }
        }
    }
}
