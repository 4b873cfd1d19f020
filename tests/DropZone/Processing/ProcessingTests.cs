/*
 * Drops a small PDF on the drop zone through DropZoneHost and the Proc helpers, waits until a
 * StatusForm line appears in h.Seen, then checks the shared plugin log, the dialogs seen and the
 * files left behind. Each drop test builds its own host inside a using block, so its folders and
 * settings last only for that test. The two folder-variable tests call
 * MyUtils.FolderPathFromVariables directly, first setting the static MyUtils.currentPrinter,
 * because %PRINTER% expands from it.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using eDocDropZone;
using Xunit;

namespace Tests.DropZone
{
    /// <summary>F1 to F3: a drop runs the chain's plugins, then the output action, then handles the copy.</summary>
    public class ProcessingTests
    {
        [Fact]
        public void DropCopiesToAFreeNameAndRunsTheChainsPluginsInOrderWithTheirArguments()
        {
            using (var h = new DropZoneHost())
            {
                // Made before Setup, so Setup keeps its txt-only extensions; a PDF drop therefore
                // passes it over and only two lines reach the log.
                Proc.Plugin(h, "Skipped", extensions: "txt");
                Proc.Setup(h, "First", "Skipped", "Second");
                string proc = Path.Combine(h.Root, "proc");
                // An existing doc.pdf in the processing folder forces the dropped copy onto the
                // free name doc(0).pdf, and must itself stay unchanged.
                File.WriteAllText(Path.Combine(proc, "doc.pdf"), "older");
                string doc = Proc.Pdf(h, "doc");
                h.Run(() => { DropZoneHost.Drop(doc); return true; }, Proc.Status(h));

                string[] runs = Proc.Runs(h);
                Assert.Equal(2, runs.Length);
                foreach (string name in new[] { "First", "Second" })
                {
                    // The chain name expected here is Chain1, as the code passes it, not the
                    // registry key name Stamping.
                    string args = " /LANG=EN /NAME=" + name + " /CHAIN=Chain1 /PRINTER=PDF Printer /FOLDER=" + proc + " /FILES=doc(0).pdf";
                    // The window handle differs on every run, so it is matched as digits; the rest
                    // is escaped because the folder path holds regex characters.
                    Assert.Matches("^" + name + " /PARENTHWND=\\d+" + Regex.Escape(args) + "$", runs[name == "First" ? 0 : 1]);
                }
                Assert.Contains(h.Seen, s => s.StartsWith("StatusForm") && s.EndsWith("| doc(0).pdf Done"));
                Assert.Equal("older", File.ReadAllText(Path.Combine(proc, "doc.pdf")));
                Assert.True(File.Exists(Path.Combine(proc, "doc(0).pdf")));
            }
        }

        [Theory]
        [InlineData(0, 0, "Done", true)]
        [InlineData(1, 0, "Error", false)]
        [InlineData(2, 0, "Processing stopped", false)]
        [InlineData(3, 0, "Processing stopped", false)]
        [InlineData(9, 0, "Unknown result", false)]
        [InlineData(0, 30, "Timed out", false)]
        public void APluginsExitCodeOrTimeoutDecidesWhetherTheChainAndTheOutputGoOn(int exit, int sleep, string status, bool goesOn)
        {
            using (var h = new DropZoneHost())
            {
                // A 2-second timeout against a 30-second sleep gives the Timed out row; the script
                // sleeps before logging, so a timed-out Check writes no line.
                Proc.Plugin(h, "Check", exit, timeout: 2, sleep: sleep);
                Proc.Setup(h, "Check", "After");
                Proc.Action(actionTypeEx.actionSaveFile);
                // IfFileExistsAction 2 replaces an existing target, so the out folder holds
                // doc.pdf exactly when the output action ran.
                Proc.Set(DropZoneHost.PrinterKey(Proc.Printer, "Plugins"), "DestinationFolder", Proc.Dir(h, "out"), "Filename", "%DOCNAME%", "IfFileExistsAction", "2");
                string doc = Proc.Pdf(h, "doc");
                var watch = Stopwatch.StartNew();
                h.Run(() => { DropZoneHost.Drop(doc); return true; }, Proc.Status(h));

                // Far below the 30-second sleep, proving the drop gave up on the plugin at its
                // timeout instead of waiting for it.
                Assert.True(watch.Elapsed.TotalSeconds < 15);
                string[] runs = Proc.Runs(h).Select(r => r.Split(' ')[0]).ToArray();
                // For exit 0 the log reads Check, After; for exit 1 only Check; for the timeout
                // row nothing at all.
                Assert.Equal((sleep == 0 ? new[] { "Check" } : new string[0]).Concat(goesOn ? new[] { "After" } : new string[0]), runs);
                Assert.Contains(h.Seen, s => s.StartsWith("StatusForm") && s.EndsWith("| doc.pdf " + status));
                Assert.Equal(goesOn, File.Exists(Path.Combine(h.Root, "out", "doc.pdf")));
            }
        }

        [Theory]
        [InlineData("1", "-1")]
        [InlineData("2", "")]
        public void SaveFileOffersTheNameFromVariablesAndNumbersOrReplacesAnExistingTarget(string ifExists, string suffix)
        {
            using (var h = new DropZoneHost())
            {
                Proc.Setup(h, "Stamp");
                Proc.Action(actionTypeEx.actionSaveFile);
                // %PRINTER% and %NTUSER% become the printer name and the user name, as rebuilt
                // below; Counter 5 feeds %COUNTER%.
                Proc.Set(DropZoneHost.PrinterKey(Proc.Printer, "Plugins"), "DestinationFolder", Path.Combine(h.Root, "out") + "\\%PRINTER%\\%NTUSER%",
                    "Filename", "%DOCNAME%-%COUNTER%-%DATE%-%USER_INPUT%", "Counter", "5", "IfFileExistsAction", ifExists, "UseDialog", "True");
                // Answers every dialog with OK, and types into the UserInput box first so
                // %USER_INPUT% becomes typed.
                h.Answer = f =>
                {
                    if (f is UserInput) Proc.Field<TextBox>(f, "txtInput").Text = "typed";
                    return DialogResult.OK;
                };
                string folder = Path.Combine(h.Root, "out", Proc.Printer, Environment.UserName);
                // The date uses the en-US short form with slashes turned into underscores, since a
                // slash cannot appear in a file name.
                string name = Path.Combine(folder, "doc-5-" + DateTime.Now.ToString("d", new CultureInfo("en-US")).Replace('/', '_') + "-typed");
                Directory.CreateDirectory(folder);
                // A target already present makes IfFileExistsAction matter: 1 saves beside it as
                // name-1.pdf, 2 overwrites it.
                File.WriteAllText(name + ".pdf", "older");
                string doc = Proc.Pdf(h, "doc");
                h.Run(() => { DropZoneHost.Drop(doc); return true; }, Proc.Status(h));

                // DialogForm lines are cut to their first 19 characters, exactly DialogForm: Save
                // As; other lines keep only the text before the first colon.
                Assert.Equal(new[] { "UserInput", "DialogForm: Save As", "StatusForm" }, h.Seen.Select(s => s.Split(':')[0] == "DialogForm" ? s.Substring(0, 19) : s.Split(':')[0]));
                Assert.Equal(suffix == "" ? 1 : 2, Directory.GetFiles(folder).Length);
                // The Stamp script only logs, so the saved file must equal the dropped PDF byte
                // for byte.
                Assert.Equal(File.ReadAllText(doc), File.ReadAllText(name + suffix + ".pdf"));
            }
        }

        [Fact]
        public void FolderVariablesTakeTheUsersFoldersTheComputerThePrinterAndTheDocument()
        {
            MyUtils.currentPrinter = new eDocPrinter { Name = "PDF Printer" };
            string folder = MyUtils.FolderPathFromVariables("%USER_PROFILE%/%USER_DOCUMENTS%/%TEMP%/%WSNAME%/%PRINTER%/%DOCNAME%", "doc");

            // Backslashes are turned into slashes first, so the comparison does not depend on
            // which separator the code joins with.
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "/" + Environment.GetFolderPath(Environment.SpecialFolder.Personal)
                + "/" + Path.GetTempPath() + "/" + Environment.MachineName + "/PDF Printer/doc", folder.Replace('\\', '/'));
        }

        [Fact]
        public void TheFolderTimeVariableIsOneFolderWithoutTheTimesColon()
        {
            MyUtils.currentPrinter = new eDocPrinter { Name = "PDF Printer" };
            // The time is read both before and after the call, so a minute boundary crossed in
            // between still matches.
            string before = DateTime.Now.ToShortTimeString();
            string folder = MyUtils.FolderPathFromVariables("out/%TIME%", "doc");

            Assert.Contains(folder, new[] { before, DateTime.Now.ToShortTimeString() }.Select(t => "out\\" + t.Replace(':', '_')));
        }

        [Fact]
        public void RunProcessGetsTheProcessedCopyAndThePrinterInItsCommandLine()
        {
            using (var h = new DropZoneHost())
            {
                Proc.Setup(h, "Stamp");
                string proc = Path.Combine(h.Root, "proc");
                // The script is named run.exe but logs Run; the command line expects %NAME%,
                // %FOLDER%, %PATH% and %PRINTER% to become doc.pdf, the processing folder, its
                // full path and the printer.
                Proc.Action(actionTypeEx.actionProcess, Proc.Script(h, "run.exe", "Run"), "%NAME% %FOLDER% %PATH% %PRINTER%");
                string doc = Proc.Pdf(h, "doc");
                h.Run(() => { DropZoneHost.Drop(doc); return true; }, Proc.Status(h));

                Assert.Contains("Run doc.pdf " + proc + " " + Path.Combine(proc, "doc.pdf") + " PDF Printer", Proc.Runs(h));
            }
        }

        [Theory]
        [InlineData(0, false, null, "Stamping")]
        [InlineData(1, false, "doc2.pdf", "Stamping")]
        [InlineData(2, true, null, "Stamping")]
        [InlineData(1, false, "doc2.pdf", "Archive")]
        public void TheProcessedCopyIsDeletedKeptOrArchivedUnderAFreeNumberedName(int action, bool kept, string archived, string chain)
        {
            using (var h = new DropZoneHost())
            {
                Proc.Setup(h, "Stamp");
                string archive = Path.Combine(h.Root, "archive");
                if (chain == "Archive")
                {
                    // Not the current chain: chosen when dropping, with an archive of its own.
                    h.AddChain(Proc.Printer, chain, "Stamp");
                    archive = Proc.Dir(h, "archive2");
                    Proc.Chain(chain, "intermediate-path", Path.Combine(h.Root, "proc"), "archive-path", archive);
                    Proc.Set(DropZoneHost.PrinterKey(Proc.Printer, "Plugins"), "Ask Chain", 1);
                    h.Answer = f =>
                    {
                        if (!(f is AskChainForm)) return DialogResult.OK;
                        Proc.Field<ComboBox>(f, "cbChains").SelectedIndex = 1;
                        Proc.Click(f, "btOk");
                        return DialogResult.OK;
                    };
                }
                // Sets the action on the chain that will actually run: 0 deletes the processed
                // copy, 1 archives it, 2 keeps it in proc.
                Proc.Chain(chain, "action-proccessed-file", action);
                // The archive already holds doc.pdf, so an archived copy must take the next free
                // numbered name, doc2.pdf.
                File.WriteAllText(Path.Combine(archive, "doc.pdf"), "older");
                string doc = Proc.Pdf(h, "doc");
                h.Run(() => { DropZoneHost.Drop(doc); return true; }, Proc.Status(h));

                Assert.Equal(kept, File.Exists(Path.Combine(h.Root, "proc", "doc.pdf")));
                // Sorted names, so doc.pdf comes before doc2.pdf; rows with no archived copy
                // expect only the older file.
                Assert.Equal(new[] { "doc.pdf", archived }.Where(n => n != null), Directory.GetFiles(archive).Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal("older", File.ReadAllText(Path.Combine(archive, "doc.pdf")));
                // Processing works on a copy; the dropped file itself must still exist.
                Assert.True(File.Exists(doc));
            }
        }
    }
}
