using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using eDocDropZone;
using Microsoft.Win32;

namespace Tests.DropZone
{
    /// <summary>
    /// Runs the real program (Program.Main) in this process on its own STA thread, on a printers
    /// file and printer install folders made in a temporary folder and on a clean registry. The
    /// given steps run one after another on the program's thread, from a timer, once the program
    /// has started; each returns true when it is done (false: try again on the next tick). Then the
    /// program is ended through its own Exit. Every modal dialog (message boxes included) is
    /// recorded in Seen and answered with Answer, so nothing blocks.
    /// </summary>
    public sealed class DropZoneHost : IDisposable
    {
        public const string Driver = "eDocPrintPro";
        public readonly string Root;
        public readonly List<string> Seen = new List<string>();
        public Func<Form, DialogResult> Answer = f => DialogResult.OK;
        private readonly string printersFile;
        private readonly HashSet<Form> answered = new HashSet<Form>();

        public DropZoneHost()
        {
            Root = Path.Combine(Path.GetTempPath(), "dropzone-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            printersFile = Path.Combine(Root, "printers.txt");
            File.WriteAllText(printersFile, "");
            Environment.SetEnvironmentVariable("PRINTERS_FILE", printersFile);
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\MAY Computer", false);
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\GalviVel", false);
            // The chains' default folders are under the home folder: each test starts without them.
            try { Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "eDocDropZone"), true); } catch { }
        }

        public void Dispose()
        {
            try { Directory.Delete(Root, true); } catch { }
        }

        /// <summary>The program's own settings (ConfigParams).</summary>
        public static RegistryKey SettingsKey()
        {
            return Registry.CurrentUser.CreateSubKey(@"SOFTWARE\GalviVel\eDocDropZone");
        }

        /// <summary>A printer's section (Plugins, Standard, Action) of the virtual printer's settings.</summary>
        public static RegistryKey PrinterKey(string printer, string section)
        {
            return Registry.CurrentUser.CreateSubKey(MyUtils.regPathEDoc + "\\" + printer + "\\" + section);
        }

        /// <summary>A text of the program's resources, e.g. "CannotDetect".</summary>
        public static string Text(string name)
        {
            return new ResourceManager("eDocDropZone.Properties.Resources", typeof(MainForm).Assembly).GetString(name);
        }

        /// <summary>Adds a line to the printers file; returns the printer's install folder.</summary>
        public string AddPrinter(string name, string driver = Driver)
        {
            string folder = Path.Combine(Root, name);
            Directory.CreateDirectory(Path.Combine(folder, "Plugins"));
            Directory.CreateDirectory(Path.Combine(folder, "Esf"));
            File.AppendAllText(printersFile, name + "\t" + driver + "\t" + folder + "\n");
            return folder;
        }

        /// <summary>
        /// Adds Plugins/&lt;name&gt;.ini (Type=exe) whose program appends its arguments to the
        /// returned log file and exits with exitCode.
        /// </summary>
        public string AddPlugin(string printer, string name, string extensions = "pdf", int exitCode = 0)
        {
            string program = Path.Combine(Root, name + ".sh");
            string log = Path.Combine(Root, name + ".log");
            File.WriteAllText(program, "#!/bin/sh\necho \"$@\" >> '" + log + "'\nexit " + exitCode + "\n");
            Process.Start("chmod", "+x \"" + program + "\"").WaitForExit();
            File.WriteAllText(Path.Combine(Root, printer, "Plugins", name + ".ini"),
                "Type=exe\nPath=" + program + "\nExtensions=" + extensions + "\n");
            return log;
        }

        /// <summary>Adds Esf/&lt;name&gt;.esfx with the given sections, e.g. "&lt;Standard Resolution=\"600\" /&gt;".</summary>
        public void AddTemplate(string printer, string name, string sections = "<Standard />")
        {
            File.WriteAllText(Path.Combine(Root, printer, "Esf", name + ".esfx"),
                "<eDocPrintPro Printer=\"" + printer + "\">" + sections + "</eDocPrintPro>");
        }

        /// <summary>Adds a chain of plugins to the printer's settings; the first one added is current.</summary>
        public void AddChain(string printer, string chain, params string[] plugins)
        {
            using (RegistryKey key = PrinterKey(printer, "Plugins"))
            {
                int n = (int)key.GetValue("ChainCount", 0) + 1;
                key.SetValue("Chain" + n, chain + "\t\t" + string.Concat(plugins.Select(p => p + "\t")));
                key.SetValue("ChainCount", n);
                key.SetValue("Delete processed", (string)key.GetValue("Delete processed", "") + "0");
                if (n == 1) key.SetValue("Current chain", "Chain1");
            }
        }

        /// <summary>One printer with one plugin, one chain of it and one template; stored as current.</summary>
        public string AddReadyPrinter(string printer = "PDF Printer", string plugin = "Stamp", string chain = "Stamping", string template = "Default")
        {
            AddPrinter(printer);
            string log = AddPlugin(printer, plugin);
            AddChain(printer, chain, plugin);
            AddTemplate(printer, template);
            using (RegistryKey key = SettingsKey()) key.SetValue("current-printer", printer);
            return log;
        }

        /// <summary>Opens the drop zone's context menu (which fills it) and returns it.</summary>
        public static ContextMenuStrip OpenMenu()
        {
            ContextMenuStrip menu = MyUtils.dropZoneForm.ContextMenuStrip;
            menu.Show(MyUtils.dropZoneForm, new System.Drawing.Point(5, 5));
            return menu;
        }

        public static ToolStripMenuItem MenuItem(ContextMenuStrip menu, string name)
        {
            return (ToolStripMenuItem)menu.Items[name];
        }

        /// <summary>Drops files on the drop zone as the desktop does, through its DragDrop event.</summary>
        public static void Drop(params string[] files)
        {
            var args = new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(MyUtils.dropZoneForm, new object[] { args });
        }

        public void Run(params Func<bool>[] steps)
        {
            // The program's state is static: start each run as a new process would.
            MyUtils.configParams = new ConfigParams();
            MyUtils.languages = new List<Language>();
            MyUtils.eDocPrinters = null;
            MyUtils.currentPrinter = null;
            MyUtils.mainForm = null;
            MyUtils.dropZoneForm = null;
            MyUtils.queueForm = null;
            MyUtils.dropFiles = null;

            Exception error = null;
            var thread = new Thread(() =>
            {
                // The system's language (with LANG=C Mono's is the invariant culture, which has no name).
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                DateTime deadline = DateTime.Now.AddSeconds(60);
                int step = 0;
                bool inStep = false, exiting = false;
                timer.Tick += (s, e) =>
                {
                    try
                    {
                        if (AnswerDialogs() || inStep || exiting) return;
                        // Started: MainForm's Load has run (it creates the queue form).
                        if (MyUtils.queueForm == null) return;
                        inStep = true;
                        if (DateTime.Now > deadline) throw new TimeoutException("step " + step + " did not end");
                        if (step < steps.Length)
                        {
                            if (steps[step]()) step++;
                        }
                        else
                        {
                            exiting = true;
                            Exit();
                        }
                    }
                    catch (Exception ex)
                    {
                        if (error == null) error = ex;
                        exiting = true;
                        Application.Exit();
                    }
                    finally
                    {
                        inStep = false;
                    }
                };
                timer.Start();
                try
                {
                    Program.Main();
                }
                catch (Exception ex)
                {
                    if (error == null) error = ex;
                }
                timer.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(90))) throw new TimeoutException("the program did not end");
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>The program's Exit: the drop zone's menu item, or the tray form's when there is no drop zone menu.</summary>
        private static void Exit()
        {
            ToolStripItem exit = MyUtils.dropZoneForm?.ContextMenuStrip?.Items["mnuExit"];
            if (exit != null) exit.PerformClick();
            else MyUtils.mainForm.ExitApplication();
        }

        /// <summary>Records and answers every open modal dialog; true when there was one.</summary>
        private bool AnswerDialogs()
        {
            List<Form> dialogs = Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList();
            foreach (Form f in dialogs.Where(answered.Add))
            {
                Seen.Add(Describe(f));
                f.DialogResult = Answer(f);
            }
            return dialogs.Count > 0;
        }

        /// <summary>How a dialog is recorded in Seen: its type and title, its message, its list's rows.</summary>
        internal static string Describe(Form f)
        {
            string text = f.GetType().Name + ": " + f.Text;
            // Mono's message box keeps its message in this field.
            FieldInfo message = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (message != null) text += " | " + message.GetValue(f);
            foreach (ListView list in f.Controls.OfType<ListView>())
                foreach (ListViewItem item in list.Items)
                    text += " | " + string.Join(" ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(i => i.Text));
            return text;
        }
    }
}
